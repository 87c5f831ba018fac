using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hops the player between two platforms on the beat. A new platform is spawned every beat, and the
/// old one is told to crumble.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    


    public GameObject platformPrefab;
    public Vector3 positIOfOfBlock;



   


  

    //Platform

  
   

    private Transform currentPlatForm;

    private Transform TargetPlatForm;

  

    private destroyThisBlock firstBlock;
    private destroyThisBlock secoundBlock;

    private Vector3 centerTempPosition;

    /// <summary>
    /// New platforms are placed this far to the left (x decreases). For example, starting at (0,0)
    /// gives (-3,1), then (-6,2).
    /// </summary>
    public float nextTileXDifference = 3f;     //how much gap should be there between blocks

    public float nextTileYDifference = 1f;   //how much up the player should jump 



   
    public float heightOfJump;
    public float speedOfJump;

    
    public bool startMotion;



   

    private int spriteIndex = 1;

    private SpriteRenderer playerSpriteRendrer;

    public Sprite[] playerMotionSprites;

    public float minSenseTime = 1f;
    public float maxSenseTime = 1f;


    public GameObject beatClip;
    private float tempTime;
    public float timeOfBeat;


    private bool firstStartOfGame;
    private bool jumpedInThisBeat;

    public Text tapToStartText;
    public Text gameOver;



    // Start is called before the first frame update
    void Start()
    {
        playerSpriteRendrer = GetComponent<SpriteRenderer>();

        tapToStartText.gameObject.SetActive(true);

        // Only the first platform exists until the first tap, so TargetPlatForm is null before
        // then.
        platFormHandler();
          


    }

   

    // Update is called once per frame
    void Update()
    {

        if (firstStartOfGame)
        {


            //Extra Code for detetcing if Jump is valid or not
            if (tempTime > minSenseTime && tempTime < maxSenseTime)
            {

                // touchCount stays above zero for every frame a finger is held. The startMotion
                // check stops that from restarting a jump.
                if (Input.GetKeyDown(KeyCode.Space) || Input.touchCount > 0)
                {

                    if (startMotion == false)

                    {

                        Debug.Log("Jumped");

                        centerTempPosition = Vector3.zero;
                        // The apex is midway in x, heightOfJump above the current platform. For
                        // example, x 0 to -3 with height 2 from y 0 gives (-1.5, 2).
                        centerTempPosition.x = (currentPlatForm.position.x + TargetPlatForm.position.x) / 2f;

                        centerTempPosition.y = currentPlatForm.position.y + heightOfJump;

                        startMotion = true;
                        jumpedInThisBeat = true;

                        playerSpriteRendrer.sprite = playerMotionSprites[spriteIndex];

                        spriteIndex++;
                        // Index 0 is the landing sprite, so the cycle wraps to 1. This needs at
                        // least two sprites.
                        if (spriteIndex >= playerMotionSprites.Length)
                            spriteIndex = 1;




                    }


                }


            }
            else if (tempTime >= maxSenseTime && !jumpedInThisBeat)
            {



                //If player missed the Jump
                Debug.Log("Destroyed");
                gameOver.gameObject.SetActive(true);

            }



            if (tempTime > timeOfBeat)
            {
                tempTime = 0f;
                jumpedInThisBeat = false;
                Instantiate(beatClip, beatClip.transform.position, beatClip.transform.rotation);


                platFormHandler();
            }
          


            tempTime += Time.deltaTime;

            if (startMotion)
            {
                // The apex slides toward the target while the player chases the apex, which makes
                // a curved path that ends on the target.
                centerTempPosition = Vector3.MoveTowards(centerTempPosition, TargetPlatForm.position, Time.deltaTime * speedOfJump);

                transform.position = Vector3.MoveTowards(transform.position, centerTempPosition, Time.deltaTime * speedOfJump);

                // An exact compare works because MoveTowards returns the target itself once it is
                // within one step.
                if (transform.position.Equals(centerTempPosition))
                {
                    Debug.Log("Reached at destination");



                    playerSpriteRendrer.sprite = playerMotionSprites[0];

                    //When Player reaches will set its starMotion to false so that motion stops
                    startMotion = false;

                }







            }



        }else
        {
            //Start - it only execute once to start the game
            if (Input.GetKeyDown(KeyCode.Space)|| Input.touchCount > 0)
            {

                tapToStartText.gameObject.SetActive(false);
                tempTime = 0f;
                Instantiate(beatClip, beatClip.transform.position, beatClip.transform.rotation);


                // This spawns the second platform. It must run before the apex is computed, which
                // needs TargetPlatForm.
                platFormHandler();

                //this is to reset the center point according to target platform which change at the go
                centerTempPosition = Vector3.zero;
                centerTempPosition.x = (currentPlatForm.position.x + TargetPlatForm.position.x) / 2f;

                centerTempPosition.y = currentPlatForm.position.y + heightOfJump;

                startMotion = true;
                jumpedInThisBeat = true;

                playerSpriteRendrer.sprite = playerMotionSprites[spriteIndex];
                spriteIndex++;
                if (spriteIndex >= playerMotionSprites.Length)
                    spriteIndex = 1;

                // This is set last, so this branch runs only on the first tap.
                firstStartOfGame = true;

            }
        }




    }


    //To create next Platform to follow
    void platFormHandler()
    {




        // The first call makes the current platform, the second makes the target, and later calls
        // shift target to current.
        if(firstBlock == null)
        {
            //This will execute when game is starts
            GameObject temp = Instantiate(platformPrefab, positIOfOfBlock, Quaternion.identity);
            firstBlock = temp.GetComponent<destroyThisBlock>();
            currentPlatForm = firstBlock.transform;


        }else if( secoundBlock == null)
        {

            //This will execute when game is starts
            //This is how far next platform block should be
            positIOfOfBlock.x = positIOfOfBlock.x - nextTileXDifference;
            positIOfOfBlock.y = positIOfOfBlock.y + nextTileYDifference;
            GameObject temp = Instantiate(platformPrefab, positIOfOfBlock, Quaternion.identity);
            secoundBlock = temp.GetComponent<destroyThisBlock>();
            TargetPlatForm = secoundBlock.transform;


        }else
        {
            //This is how the blocks will be handled
            firstBlock.startDestroyingSignal(1f);
            // The target becomes the current platform before the new target is spawned at the next
            // offset.
            firstBlock = secoundBlock;


            positIOfOfBlock.x = positIOfOfBlock.x - nextTileXDifference;
            positIOfOfBlock.y = positIOfOfBlock.y + nextTileYDifference;
            GameObject temp = Instantiate(platformPrefab, positIOfOfBlock, Quaternion.identity);
            secoundBlock = temp.GetComponent<destroyThisBlock>();
            currentPlatForm = firstBlock.transform;
            TargetPlatForm = secoundBlock.transform;

        }



    }
}
