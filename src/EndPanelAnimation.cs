using UnityEngine;

public class EndPanelAnimation : MonoBehaviour
{

    private RectTransform panel;
    public float unitOfAnimation;
    public float speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        panel = GetComponent<RectTransform>();
        Vector3 temp = panel.anchoredPosition;
        // Starts unitOfAnimation below where it was placed, but the slide always ends at anchored
        // position zero.
        temp.y -= unitOfAnimation;
        panel.anchoredPosition = temp;
    }

    // Update is called once per frame
    void Update()
    {
        if(!panel.anchoredPosition.Equals(Vector3.zero))
        {
            // Moves at most speed units per second and stops exactly at zero without overshooting.
            panel.anchoredPosition = Vector3.MoveTowards(panel.anchoredPosition, Vector3.zero, Time.deltaTime * speed);
        }
    }
}
