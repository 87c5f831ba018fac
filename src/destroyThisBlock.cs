/*
 * Animates a tile. It appears at half scale and grows toward full size at speed units per second.
 * After startDestroyingSignal, it shrinks linearly from scale one to zero over the given seconds.
 * Once that time has passed, it asks the scene's PlayerFinalController whether the player is still
 * at its position, which either ends the game or adds a point, and then destroys itself.
 */
using UnityEngine;

public class destroyThisBlock : MonoBehaviour {
    [Header("Start Of Ending Tile")]
    bool startDestroying;
    float timeOfDestroy;
    float tempTime;
    public float timer;
    public Vector3 Point;
    public Vector3 Difference;
    public Vector3 start;
    public float percent;
    
    [Header("Start Of Showing Tile")]
    public bool startAnimation = true;
    public float speed = 1f;
    public float speedOfDestroying = 0.5f;
    // Use this for initialization
    void Awake() {
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }
    void Start () {
		
	}
	

    public void startDestroyingSignal(float timetoDestroy){
        
        start = Vector3.one;
        Point = Vector3.zero;
        Difference = Point - start;
        startDestroying = true;
        timeOfDestroy = timetoDestroy;
    }
	// Update is called once per frame
    void Update () {
        if(startAnimation){
            transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.one, Time.deltaTime * speed);
            if(transform.localScale.x >= 1){
                startAnimation = false;
            }
        }

        if(startDestroying){
            
            if (timer <= timeOfDestroy) {

                timer += Time.deltaTime;
                percent = timer / timeOfDestroy;
                // percent runs from 0 to 1, so with timeOfDestroy 0.2 and timer 0.1 the scale is 1
                // + (-1 × 0.5) = 0.5 on each axis.
                transform.localScale = start + (Difference * percent);
       
            } else {
                atDestroying();
                Destroy(gameObject);
            }
        }
	}

    void atDestroying() {
       PlayerFinalController playerController = FindObjectOfType<PlayerFinalController>();
        playerController?.isPlayerStillAt(transform.position);
    }
}
