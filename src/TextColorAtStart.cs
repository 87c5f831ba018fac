/*
 * Fades the attached Text in from alpha 0 to 1 at speed alpha units per second, keeping its RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorAtStart : MonoBehaviour
{


    private Text text;
    public float speed = 1f;
    private Color color;



    void Start()
    {
        text = GetComponent<Text>();
        color = text.color;
        color.a = 0f;
        text.color = color;


    }


    void Update()
    {
        color.a = Mathf.MoveTowards(color.a, 1f, Time.deltaTime * speed);
        text.color = color;
        // MoveTowards lands exactly on 1, which ends the fade.
        if (color.a == 1f)
        {
            this.enabled = false;

        }

    }



}
