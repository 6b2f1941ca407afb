/*
 * Drives a jumping character from the keyboard Jump button or a gamepad. While jump is held, the
 * joint's connected anchor is lowered step by step and the jump force charges. On release while
 * grounded, an up force and a pitch-reduced forward force are applied; the anchor is then reset,
 * and a full charge plays a sound and attaches a trail. Stick input applies pitch torque every
 * frame and, once started and airborne, sets sideways velocity. A landing detaches the trail.
 */
using UnityEngine;
using GamepadInput;


public class PlayerController : MonoBehaviour
{
    public CharIndex index;

   [Space(20)]
    public SoundsOnGame m_audioController;

    [Space(20)]
    public Rigidbody rigidbody;
    public Rigidbody sacoRigidBody;

    [Space(20)]
    public ConfigurableJoint joint;
    public float anchorLimit;

    public Vector3 connectedAnchorOriginalPoint;

    [Space(20)]
    public float amount;

    public float jumpForce;
    public float jumpLimitForce;
    public float forwardJumpForce;

    [Space(20)]
    public GroundChecker groundChecker;
    public GroundChecker headOnGround;

    [Space(20)]
    public GameObject trailPrefab;
    private GameObject trail;

    [Space(20)]
    public GamePad.Index gamePadIndex;
    public GamePad.Axis controllerSide;
    public GamePad.Button jumpButton;

    [Space(20)]
    public bool m_started;

    Vector3 startPosition;
    // Use this for initialization
    void Start ()
    {

        // Captures the Z position that the body is held at before the match starts, and the anchor
        // that every release restores.
        startPosition = sacoRigidBody.transform.position;

        connectedAnchorOriginalPoint = joint.connectedAnchor;
		
	}

    public void SetController(int gamepadIndex)
    {
        // The int is cast straight to GamePad.Index, so it must follow that enum's numbering.
        gamePadIndex = (GamePad.Index)gamepadIndex;
    }

    // Update is called once per frame
    void Update ()
    {


        if(Input.GetButton("Jump") || GamePad.GetButton(jumpButton, gamePadIndex))
        {
            // The anchor drops by amount each frame while it is above anchorLimit, so it can end
            // up to one step below the limit.
            if (anchorLimit < joint.connectedAnchor.y)
            {
                joint.connectedAnchor = new Vector3(connectedAnchorOriginalPoint.x, joint.connectedAnchor.y - amount, connectedAnchorOriginalPoint.z);

            }
        }

        if (Input.GetButton("Jump") || GamePad.GetButton(jumpButton, gamePadIndex))
        {
            if (jumpLimitForce > jumpForce)
            {
                // The charge grows by amount*jumpLimitForce per frame. For example, amount 0.01
                // with limit 1000 adds 10 per frame and reaches the limit in 100 frames; the last
                // step may overshoot.
                jumpForce += (amount * jumpLimitForce);
            }
        }

            if (Input.GetButtonUp("Jump") || GamePad.GetButtonUp(jumpButton, gamePadIndex))
        {
            if (groundChecker.isGrounded() )
            {
                float AngleX = transform.rotation.eulerAngles.x;

                // Angles above 90 are negative pitches read in the 0–360 range, so 350 becomes 10.
                if (AngleX > 90)
                {
                    AngleX = (AngleX - 360) * -1;
                }

                // This equals jumpForce*(1 - AngleX/90); for example, 1000 at 45° gives 500, which
                // is split evenly between the two bodies.
                forwardJumpForce = jumpForce - ((jumpForce * ((AngleX * 100) / 90)) / 100);
                rigidbody.AddForce(Vector3.forward * forwardJumpForce / 2);
                sacoRigidBody.AddForce(Vector3.forward * forwardJumpForce / 2);
                sacoRigidBody.AddForce(Vector3.up * jumpForce);
                m_audioController.JumpSound();
            }

            // The anchor is reset and the charge cleared on every release, grounded or not, so a
            // charge never carries into a later press.
            joint.connectedAnchor = connectedAnchorOriginalPoint;

            // The check uses >= because the charging step can overshoot the limit.
            if (jumpForce >= jumpLimitForce)
            {
                m_audioController.SuperJumpSound(GetComponentInChildren<CharacterSounds>().RandomSound());
                // A trail from an earlier release that has not landed yet is let go as on landing.
                if (trail != null)
                {
                    trail.transform.SetParent(null);
                    Destroy(trail, 2);
                }
                // The trail is parented to the body so it follows it until a landing detaches it.
                trail = Instantiate(trailPrefab, sacoRigidBody.transform, false);
 
            }

            jumpForce = 0;
        }


        if(groundChecker.isGrounded())
        {
            // On the ground the torque also subtracts 3 times transform.up.z; in the air only the
            // stick turns the body.
            sacoRigidBody.AddRelativeTorque(new Vector3((GamePad.GetAxis(controllerSide, gamePadIndex).y - (transform.up.z * 3))* 10, 0));
        }
        else
        {
            sacoRigidBody.AddRelativeTorque(new Vector3((GamePad.GetAxis(controllerSide, gamePadIndex).y) * 10, 0));
        }


        // Sideways velocity is set directly to 5 times the stick X, and only when neither checker
        // reports ground or wall and the match has started.
        if(!(groundChecker.isGrounded() || headOnGround.isGrounded() || headOnGround.OnWall()|| groundChecker.OnWall()) && m_started)
        {
            sacoRigidBody.velocity = new Vector3(GamePad.GetAxis(controllerSide, gamePadIndex).x * 5, sacoRigidBody.velocity.y, sacoRigidBody.velocity.z);
        }

        // This call consumes the landing flag, so it is true only on the frame after a new
        // landing.
        if (groundChecker.OnGrounded() == true)
        {
            if (trail != null)
            {
                trail.transform.SetParent(null);
                Destroy(trail, 2);
            }
        }
        if(!m_started)
        {
            // Until the match starts, Z velocity is overwritten every frame to bring the body back
            // to its starting Z, so it holds still there.
            sacoRigidBody.velocity = new Vector3(sacoRigidBody.velocity.x, sacoRigidBody.velocity.y, (startPosition.z - sacoRigidBody.transform.position.z));
        }
    }

    public void setStarted()
    {
        m_started = true;
    }
}
