/*
 * Moves the robot along x toward a right-clicked point while the camera follows, with the camera
 * clamped to Min_x..Max_x. SetPosition converts the click to world space, sets robotTarget and
 * cameraTarget, turns the eyes and wheel, and sets run. Update then lerps the camera and steps the
 * robot at full rSpeed until it is within .3, at half speed with the wheel at 2 until it is within
 * .05, and then snaps it and stops the wheel. BeginSequence and BeginIslandSeq drive to fixed x
 * positions and clear newInput, which disables SetPosition.
 */
using UnityEngine;

public class Move2D : MonoBehaviour
{

    public GameObject Robo;
    public RotateWheel Wheel;
    public GameObject Camera_m;

    public Vector3 mouseClick;

    MouseItem mi;
    public float Max_x;
    public float Min_x;
    public float Speed;
    public float rSpeed;
    public GameObject EyeL;
    float eyemove = .07f;
    public GameObject EyeR;

    Vector3 eyeRStart;
    Vector3 eyeLStart;

    // Start is called before the first frame update
    void Start()
    {
        // Start captures the eyes' rest positions before EyeLook(0), since every EyeLook offset is
        // relative to them.
        mi = GameObject.FindObjectOfType<MouseItem>();
        eyeRStart = EyeR.transform.localPosition;
        eyeLStart = EyeL.transform.localPosition;

        Wheel.SetMove(0.0f, false);
        EyeLook(0);
    }

    /// <summary>
    /// run is only ever set to true; after the first click, targets change through the
    /// capture-guarded click inside the movement branch.
    /// </summary>
    bool run;
    Vector2 cameraTarget;
    Vector2 cameraPosition;
    Vector2 robotTarget;

    public bool newInput = true;

    // Update is called once per frame
    void Update()
    {
        // The first right-click starts movement.
        if(Input.GetMouseButtonDown(1) && !run)
        {
            SetPosition();
        }

        // Read as (run && !mi.harvesting) || !newInput, so the scripted sequences keep moving even
        // while harvesting.
        if(run &&  !mi.harvesting || !newInput)
        {
            // Retargeting is skipped while the cursor is captured, so dropping an item with a
            // right-click does not move the robot.
            if(Input.GetMouseButtonDown(1)&& !mi.capture)//prevents breaking if clicking within it's own box
            {
                SetPosition();
            }
           
            cameraPosition = new Vector2(Camera_m.transform.position.x, Camera_m.transform.position.y);

            if (Vector2.Distance(cameraTarget, cameraPosition) > .1f)
            {
                // Lerp factor Speed * Time.deltaTime; within .1 the camera snaps, and z is forced
                // to -10.
                Camera_m.transform.position = Vector3.Lerp(Camera_m.transform.position, new Vector3(cameraTarget.x, cameraTarget.y, Camera_m.transform.position.z), Speed * Time.deltaTime);
            }
            else
            {
                Camera_m.transform.position = new Vector3(cameraTarget.x, cameraTarget.y, -10);
            }

            // The distance includes y, but robotTarget.y is the robot's own y when targeting, so
            // in practice only x differs.
            if (Vector2.Distance(new Vector2(Robo.transform.position.x, Robo.transform.position.y), robotTarget) > .3f)
            {
                if (Robo.transform.position.x > robotTarget.x)
                {
                    Robo.transform.position -= new Vector3(rSpeed * Time.deltaTime, 0, 0);
                }
                else
                {
                    Robo.transform.position += new Vector3(rSpeed * Time.deltaTime, 0, 0);
                }
            }
            else if (Vector2.Distance(new Vector2(Robo.transform.position.x, Robo.transform.position.y), robotTarget) > .05f)
            {
                if (Robo.transform.position.x > robotTarget.x)
                {
                    // The wheel direction flag is true when moving toward +x.
                    Wheel.SetMove(2.0f, false);
                    Robo.transform.position -= new Vector3(rSpeed / 2 * Time.deltaTime, 0, 0);
                }
                else
                {
                    Wheel.SetMove(2.0f, true);
                    Robo.transform.position += new Vector3(rSpeed / 2 * Time.deltaTime, 0, 0);
                }
            }
            else
            {
                Robo.transform.position = new Vector3(robotTarget.x, Robo.transform.position.y, Robo.transform.position.z);
                Wheel.SetMove(0.0f, false);
            }

        }
        else
        {
            // Keeps the wheel stopped while not moving, for example while harvesting.
            Wheel.SetMove(0.0f, false);
        }
    }

    private void OnMouseDown()
    {
       
    }

    /// <summary>
    /// Does nothing after a scripted sequence has cleared newInput.
    /// </summary>
    public void SetPosition()
    {
        if(newInput)
        {
            mouseClick = Input.mousePosition;


            // A z of 10 sets the depth from the camera used for ScreenToWorldPoint.
            var v = Camera_m.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(mouseClick.x, mouseClick.y, 10));

            // The robot target is taken before clamping, so only the camera is held in range: a
            // click at world x 30 with Max_x 20 sends the robot to 30 and the camera to 20.
            robotTarget.x = v.x;
            robotTarget.y = Robo.transform.position.y;

            // When the target x equals the current x, neither branch runs and the eyes and wheel
            // keep their state.
            if (Robo.transform.position.x < robotTarget.x)
            {
                EyeLook(0);
                Wheel.SetMove(4.0f, true);
            }

            if (Robo.transform.position.x > robotTarget.x)
            {
                EyeLook(1);
                Wheel.SetMove(4.0f, false);
            }

            if (v.x > Max_x)
            {
                v.x = Max_x;
            }

            if (v.x < Min_x)
            {
                v.x = Min_x;
            }

            cameraTarget.x = v.x;
            cameraTarget.y = Camera_m.transform.position.y;

            run = true;
        }
    }

    /// <summary>
    /// Offsets both eyes from their rest positions by eyemove (.07): 0 looks toward +x, 1 toward
    /// -x, 2 to 5 look diagonally, and any other value resets them.
    /// </summary>
    public void EyeLook(int d)
    {
        if(d == 0)
        {
            EyeL.transform.localPosition = eyeLStart + (new Vector3(eyemove, 0, 0));
            EyeR.transform.localPosition = eyeRStart + (new Vector3(eyemove, 0, 0));
        }
        else if(d == 1)
        {
            EyeL.transform.localPosition = eyeLStart + (new Vector3(-eyemove, 0, 0));
            EyeR.transform.localPosition = eyeRStart + (new Vector3(-eyemove, 0, 0));
        }
        else if (d == 2)
        {
            EyeL.transform.localPosition = eyeLStart + (new Vector3(eyemove, -eyemove, 0));
            EyeR.transform.localPosition = eyeRStart + (new Vector3(eyemove, -eyemove, 0));
        }
        else if (d == 3)
        {
            EyeL.transform.localPosition = eyeLStart + (new Vector3(eyemove, eyemove, 0));
            EyeR.transform.localPosition = eyeRStart + (new Vector3(eyemove, eyemove, 0));
        }
        else if (d == 4)
        {
            EyeL.transform.localPosition = eyeLStart + (new Vector3(-eyemove, eyemove, 0));
            EyeR.transform.localPosition = eyeRStart + (new Vector3(-eyemove, eyemove, 0));
        }
        else if (d == 5)
        {
            EyeL.transform.localPosition = eyeLStart + (new Vector3(-eyemove, -eyemove, 0));
            EyeR.transform.localPosition = eyeRStart + (new Vector3(-eyemove, -eyemove, 0));
        }
        else
        {
            EyeL.transform.localPosition = eyeLStart;
            EyeR.transform.localPosition = eyeRStart;
        }
    }

    /// <summary>
    /// Same targeting as SetPosition but toward x 11 and without moving the eyes; the y and z of v
    /// are unused.
    /// </summary>
    public void BeginSequence()
    {
        var v = new Vector3(11, -3.38f, -1);

        robotTarget.x = v.x;
        robotTarget.y = Robo.transform.position.y;

        if (Robo.transform.position.x < robotTarget.x)
        {
            Wheel.SetMove(4.0f, true);
        }

        if (Robo.transform.position.x > robotTarget.x)
        {
            Wheel.SetMove(4.0f, false);
        }

        if (v.x > Max_x)
        {
            v.x = Max_x;
        }

        if (v.x < Min_x)
        {
            v.x = Min_x;
        }

        cameraTarget.x = v.x;
        cameraTarget.y = Camera_m.transform.position.y;

        run = true;

        // Clearing newInput keeps Update moving regardless of run and harvesting and blocks player
        // clicks.
        newInput = false;
    }

    /// <summary>
    /// Same as BeginSequence toward x -22; with a Min_x above -22 the camera stops at Min_x while
    /// the robot still reaches -22.
    /// </summary>
    public void BeginIslandSeq()
    {
        var v = new Vector3(-22, -3.38f, -1);

        robotTarget.x = v.x;
        robotTarget.y = Robo.transform.position.y;

        if (Robo.transform.position.x < robotTarget.x)
        {
            Wheel.SetMove(4.0f, true);
        }

        if (Robo.transform.position.x > robotTarget.x)
        {
            Wheel.SetMove(4.0f, false);
        }

        if (v.x > Max_x)
        {
            v.x = Max_x;
        }

        if (v.x < Min_x)
        {
            v.x = Min_x;
        }

        cameraTarget.x = v.x;
        cameraTarget.y = Camera_m.transform.position.y;

        run = true;

        newInput = false;
    }
}
