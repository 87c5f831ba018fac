/*
 * Moves its object along a bent path to a target. newJump places a control point midway in x
 * between the object and the target and adds heightOfJump to that point's y. Each frame the
 * control point then moves toward the target and the object moves toward the control point, both
 * at speedOfJump units per second. The jump ends when the position exactly equals the target or
 * when stopJump is called.
 */
using UnityEngine;

public class JumpHandling : MonoBehaviour {

    public float speedOfJump = 1f;
    public float heightOfJump = 5f;

    private bool startJump;
    private Vector3 tempPosition;
    private Vector3 targetPosition;
    public float timer;
    public Vector3 Point;
    public Vector3 Difference;
    public Vector3 start;
    public float percent;
    private float timeOfJump;
    private PlayerFinalController playerController;


    private bool NotifyWhenComplete;
    // Use this for initialization
    void Start() {
        playerController = GetComponent<PlayerFinalController>();
    }
    public void stopJump() {
        startJump = false;
    }
    public void newJump(Vector3 newPos, float timeToJump) {
        targetPosition = newPos;
        tempPosition.x = (targetPosition.x + transform.position.x) /2;
        tempPosition.y += heightOfJump;
        startJump = true;
        timer = 0;
    }

    public void newJump(Vector3 newPos,float timeToJump,bool notifyMe) {
        targetPosition = newPos;
        tempPosition.x = (targetPosition.x + transform.position.x) / 2;
        tempPosition.y += heightOfJump;
        startJump = true;
        timer = 0;
        NotifyWhenComplete = notifyMe;
    }

    // Update is called once per frame
    void Update() {
        if (startJump) {
            // MoveTowards never overshoots, so both points settle on the target and the exact
            // Equals test below can be met.
            tempPosition = Vector3.MoveTowards(tempPosition, targetPosition, Time.deltaTime * speedOfJump);
            transform.position = Vector3.MoveTowards(transform.position,tempPosition,Time.deltaTime * speedOfJump);

            if (transform.position.Equals(targetPosition)){
                startJump = false;
                // Landing is reported once, and then the flag is cleared.
                if(NotifyWhenComplete){
                    gameObject.GetComponent<PlayerFinalController>().jumpCompleted();
                    NotifyWhenComplete = false;
                }
            }
            
        }
    }
}
