/*
 * Walks the sprite from startPositionOfPlayer to playPosition while cycling the walking frames,
 * then hands over control. Start places the sprite, hides the Cinemachine brain's object and
 * disables the PlayerFinalController on the same object. Until arrival, Update advances the
 * walking frame on a timer and steps toward playPosition. On arrival it deactivates the still
 * camera's object, activates the brain's object, shows the standing sprite and re-enables the
 * controller.
 */
using UnityEngine;

public class Startanimation : MonoBehaviour
{

    private SpriteRenderer spriteRendrer;

    private bool playerAtPlayPosition;

    public Vector3 startPositionOfPlayer;

    public Vector3 playPosition = Vector3.zero;

    public float speedOfChar = 1f;

    public float speedOfAnimation = 1f;

    public Cinemachine.CinemachineBrain cinemBrain;

    public Camera stillCamera;


    public Sprite standingSprite ;

    public Sprite[] walking;
    private int walkingIndex;

    private float tempTime;


    private PlayerFinalController playerController;






    private void Start()
    {

        
        transform.position = startPositionOfPlayer;

        cinemBrain.gameObject.SetActive(false);
        spriteRendrer = GetComponent<SpriteRenderer>();

        playerController = GetComponent<PlayerFinalController>();

        // This keeps the controller from acting during the walk-in; Update turns it back on at
        // arrival.
        playerController.enabled = false;
    }



    private void Update()
    {
        if (!playerAtPlayPosition)
        {
            
            tempTime = tempTime + Time.deltaTime;
            // speedOfAnimation is seconds per frame, so larger values slow the cycle; for example,
            // 0.2 gives five frame changes a second.
            if (tempTime >= speedOfAnimation)
            {
                spriteRendrer.sprite = walking[walkingIndex];
                //It will increment index each time so that next texture is used when its changed again
                walkingIndex++;
                if (walkingIndex >= walking.Length)
                {
                    walkingIndex = 0;
                }

                tempTime = 0f;
            }
            

            //to move to from posision toPosition
            transform.position = Vector3.MoveTowards(transform.position, playPosition, Time.deltaTime * speedOfChar);
            // The exact comparison works because MoveTowards returns the target itself once it is
            // within one step.
            if (transform.position.Equals(playPosition))
            {
                playerAtPlayPosition = true;
                //to stop the cinemachine motion and set it to play ideal motion
                stillCamera.gameObject.SetActive(false);
                cinemBrain.gameObject.SetActive(true);
                spriteRendrer.sprite = standingSprite;

                playerController.enabled = true;
            }


        }




    }


    
}
