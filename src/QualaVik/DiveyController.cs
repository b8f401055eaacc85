/*
 * Moves the diver each frame by writing a velocity to its Rigidbody2D. The velocity combines
 * horizontal input with a dive speed that an AnimationCurve reads off the remaining air fraction.
 * Start places the diver, links the EventHandler to this controller and its DiveyAnimator, and
 * fills the air. It also reports the curve's turning point to the UI and sets life and the shark
 * cage visuals from GameDataManager. Update burns air, pushes time, air and depth to the UI,
 * integrates vertical speed within terminal limits and handles the air brake, which AirBrake also
 * triggers when called from other code.
 */
using UnityEngine;

namespace QualaVik
{
    /// <summary>
    /// Start reads EventHandler and DiveyAnimator and Update writes the Rigidbody2D velocity, so
    /// these components must be on the same object.
    /// </summary>
    [RequireComponent(typeof(EventHandler), typeof(DiveyAnimator))]
    [RequireComponent(typeof(PolygonCollider2D), typeof(Rigidbody2D))]
    public class DiveyController : MonoBehaviour
    {
        /// <summary>
        /// Tuning values plus live state: moveDirection is the velocity built up over frames and
        /// _air is the remaining air, kept between 0 and airMax when written through the air
        /// property.
        /// </summary>
        [System.Serializable]
        public class DiveySettings
        {
            public Vector3 startPosition = Vector3.zero;
            public CountDownLoadScene countdown;
            public Vector2 moveDirection;

            public float LRMoveSpeed = 6f;
            [Range(-1f, 1f)]
            public float LRMovementFactor = 1f;
            [Range(-1f, 1f)]
            public float UDMovementFactor = 1f;
            [Range(1f, 10f)]
            public float androidSensitivity = 3;

            public float terminalVelocityUp = 10f;
            public float terminalVelocityDown = -10f;
            /// <summary>
            /// Both curves map the air fraction (air / airMax, 0 to 1) to vertical acceleration,
            /// and useOldDive picks which one. With the default line, air 5 of 10 gives -10 + 12 *
            /// 0.5 = -4.
            /// </summary>
            public AnimationCurve oldDiveAcceleration = AnimationCurve.Linear(0f, -10f, 1f, 2f);
            public AnimationCurve diveAcceleration = AnimationCurve.Linear(0f, -10f, 1f, 2f);
            public float diveSpeed = -1f;

            public float _air = 5f;
            public float airMax = 10f;
            public float airBurnRate = 0.5f;
            public float airStart = 5f;
            public bool useOldDive;

            /// <summary>
            /// Update compares this against 1 to choose between the plain and suit animations, and
            /// Start overwrites it with the shark cage level.
            /// </summary>
            public int life = 2;
            public ParticleSystem airBrakeFX;

            public float air
            {
                get
                {
                    return _air;
                }
                set
                {
                    // Burning past zero leaves 0, and refills cannot exceed airMax.
                    _air = Mathf.Clamp(value,0f,airMax);
                }
            }
        }

        /// <summary>
        /// Per-run data: elapsed time, a shell count mirrored to the UI, and depth read from the
        /// divey object's position.
        /// </summary>
        [System.Serializable]
        public class DiveyData
        {
            public GameObject divey;
            private int _shellCount;
            public float timeLapsed;

            public int shellCount
            {
                get
                {
                    return _shellCount;
                }
                set
                {
                    // Every assignment is pushed straight to the UI, so the on-screen counter
                    // follows this value.
                    _shellCount = value;
                    UI.instance.shellCount = value;
                }
            }


            public float depth
            {
                get
                {
                    // Depth is the negated world y, so a diver at y = -12 reports 12.
                    return divey.transform.position.y * -1f;
                }
            }
        }

        public DiveySettings settings;
        /// <summary>
        /// Seconds left before the air brake can fire again; Start saves the inspector value as the
        /// reset length.
        /// </summary>
        public float airBrakeCoolDown;
        private float airBrakeCoolDownReset;
        public DiveyData data;
        private EventHandler eventHandler;
        /// <summary>
        /// The velocity actually applied, which differs from moveDirection when LRMovementFactor
        /// scales the horizontal part.
        /// </summary>
        private Vector2 effectiveMovement;

        private void Start()
        {
            this.transform.position = settings.startPosition;
            eventHandler = GetComponent<EventHandler>();
            eventHandler.diveyAnimator = GetComponent<DiveyAnimator>();
            eventHandler.diveyController = this;

            // Air starts at airStart, clamped to airMax, and both movement factors are forced to 1
            // whatever the inspector holds.
            settings.air = settings.airStart;
            UI.instance.AirPercentage = settings.air / settings.airMax;
            settings.LRMovementFactor = 1;
            settings.UDMovementFactor = 1;

            airBrakeCoolDownReset = airBrakeCoolDown;
            // Steps back from 1 in 0.02 steps to the first air fraction where the dive curve is no
            // longer positive. With the default line -10 + 12t, 0.84 gives 0.08 and 0.82 gives
            // -0.16, so the UI gets about 0.82.
            float xVal = 1f;
            while (settings.diveAcceleration.Evaluate(xVal) > 0)
            {
                xVal -= 0.02f;
            }

            UI.instance.SetFloatingPoint(xVal);

            // Life equals the shark cage level. Case 5 only activates the cage, 4 shows the good
            // pieces, 3 shows the broken ones and 2 hides it; any other value leaves the cage as
            // it is.
            settings.life = GameDataManager.instance.sharkCage;
            switch(GameDataManager.instance.sharkCage)
            {
                case 5:
                    GameObject cageArmouredReference = GameObject.FindGameObjectWithTag("SharkCage");
                    cageArmouredReference.SetActive(true);
                    break;
                case 4:
                    GameObject cageReference = GameObject.FindGameObjectWithTag("SharkCage");
                    cageReference.SetActive(true);
                    cageReference.transform.FindChild("DiveyCageFrontGood").gameObject.renderer.enabled = true;
                    cageReference.transform.FindChild("DiveyCageBackGood").gameObject.renderer.enabled = true;
                    cageReference.transform.FindChild("DiveyCageFrontBroken").gameObject.renderer.enabled = false;
                    cageReference.transform.FindChild("DiveyCageBackBroken").gameObject.renderer.enabled = false;
                    cageReference.transform.FindChild("DiveyCageFrontArmoured").gameObject.renderer.enabled = false;
                    cageReference.transform.FindChild("DiveyCageBackArmoured").gameObject.renderer.enabled = false;
                    break;
                case 3:
                    GameObject cageReferenceBroken = GameObject.FindGameObjectWithTag("SharkCage");
                    cageReferenceBroken.SetActive(true);
                    cageReferenceBroken.transform.FindChild("DiveyCageFrontGood").gameObject.renderer.enabled = false;
                    cageReferenceBroken.transform.FindChild("DiveyCageBackGood").gameObject.renderer.enabled = false;
                    cageReferenceBroken.transform.FindChild("DiveyCageFrontBroken").gameObject.renderer.enabled = true;
                    cageReferenceBroken.transform.FindChild("DiveyCageBackBroken").gameObject.renderer.enabled = true;
                    cageReferenceBroken.transform.FindChild("DiveyCageFrontArmoured").gameObject.renderer.enabled = false;
                    cageReferenceBroken.transform.FindChild("DiveyCageBackArmoured").gameObject.renderer.enabled = false;
                    break;
                case 2:
                    GameObject cageReferenceNone = GameObject.FindGameObjectWithTag("SharkCage");
                    cageReferenceNone.SetActive(false);
                    break;
            }
            UI.instance.Life = settings.life;
        }

        private void OnLevelWasLoaded(int level)
        {
            // Restarts the run timer on every level load.
            data.timeLapsed = 0f;
        }

        private void Update()
        {
            // Time
            data.timeLapsed += Time.deltaTime;
            UI.instance.Time = data.timeLapsed;

            // Air
            settings.air -= settings.airBurnRate*Time.deltaTime;
            UI.instance.AirPercentage = settings.air / settings.airMax;

            // Depth
            UI.instance.Depth = data.depth;

            // Acceleration
            settings.diveSpeed = settings.useOldDive ? settings.oldDiveAcceleration.Evaluate(settings.air / settings.airMax) : settings.diveAcceleration.Evaluate(settings.air / settings.airMax);
            // Defaults to the unscaled horizontal speed, which is scaled only when
            // LRMovementFactor is not near zero.
            effectiveMovement.x = settings.moveDirection.x;

            if ( !Mathf.Approximately(settings.LRMovementFactor, 0f) )
            {
                // Raw input decides whether a key is held, and the smoothed GetAxis gives the
                // speed. moveDirection.x is written only while input is held, so it keeps its last
                // value after release.
                if ( !Mathf.Approximately(Input.GetAxisRaw("Horizontal"), 0f) )
                {
                    settings.moveDirection.x = ( Input.GetAxis("Horizontal") * settings.LRMoveSpeed );
                    // More than 1 life plays the plain fast-move clip; otherwise the suit variant
                    // plays.
                    if (settings.life > 1)
                    {
                        eventHandler.diveyAnimator.Play(DiveyAnimator.AnimatorClip.FASTMOVE);
                    }
                    else
                    {
                        eventHandler.diveyAnimator.Play(DiveyAnimator.AnimatorClip.FASTMOVESUIT);
                    }
                }
                else
                {
                    if(settings.life > 1)
                    {
                        eventHandler.diveyAnimator.Stop(DiveyAnimator.AnimatorClip.FASTMOVE);
                    } else
                    {
                        eventHandler.diveyAnimator.Stop(DiveyAnimator.AnimatorClip.FASTMOVESUIT);
                    }
                    
                }
                effectiveMovement.x = settings.moveDirection.x * settings.LRMovementFactor;
            }
            if( !Mathf.Approximately(settings.UDMovementFactor, 0f) )
            {
                // Vertical speed integrates the dive speed and is then clamped. At -10 per second
                // from rest, it reaches the default -10 limit after 1 second.
                settings.moveDirection.y += settings.diveSpeed * Time.deltaTime;
                settings.moveDirection.y = Mathf.Clamp(settings.moveDirection.y, settings.terminalVelocityDown, settings.terminalVelocityUp );
                // The cooldown counts down only while vertical movement is enabled.
                if (airBrakeCoolDown > 0f)
                    airBrakeCoolDown -= Time.deltaTime;
                // The brake needs more than 1 unit of air and an expired cooldown. It sets an
                // upward speed of 2, spawns the bubble effect half a unit below the diver and
                // restarts the cooldown.
                if (Input.GetKeyDown(KeyCode.Space) && settings.air > 1f && airBrakeCoolDown <= 0f)
                {
                    settings.moveDirection.y = 2f;
                    settings.air -= 0.000001f;
                    Instantiate(settings.airBrakeFX, this.transform.position + new Vector3(0, -0.5f, 0), Quaternion.Euler(90, 0, 0));
                    airBrakeCoolDown = airBrakeCoolDownReset;
                }
                
                
            }
            effectiveMovement.y = settings.moveDirection.y;
            // Velocity is set directly each frame, replacing whatever the physics step produced.
            this.rigidbody2D.velocity = effectiveMovement;
        }

        /// <summary>
        /// Same brake as the Space key in Update, plus a bubble sound. It checks UDMovementFactor
        /// itself because it runs outside that branch.
        /// </summary>
        public void AirBrake()
        {
            if (!Mathf.Approximately(settings.UDMovementFactor, 0f) && settings.air > 1f && airBrakeCoolDown <= 0f)
            {
                settings.moveDirection.y = 2f;
                settings.air -= 0.000001f;
                Instantiate(settings.airBrakeFX, this.transform.position + new Vector3(0, -0.5f, 0), Quaternion.Euler(90, 0, 0));
                SFX.instance.PlayOneShot("SFX_Bubble");
                airBrakeCoolDown = airBrakeCoolDownReset;
            }
        }

        public void SuitIdle()
        {
            // Plays the suit idle clip through the animator that Start handed to the EventHandler.
            eventHandler.diveyAnimator.Play(DiveyAnimator.AnimatorClip.IDLESUIT);
        }

        private void OnDrawGizmos()
        {
            // Red shows the built-up moveDirection and blue the velocity actually applied.
            Gizmos.color = Color.red;
            Gizmos.DrawLine(this.transform.position, this.transform.position + new Vector3(settings.moveDirection.x, settings.moveDirection.y));
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(this.transform.position, this.transform.position + new Vector3(effectiveMovement.x, effectiveMovement.y));
        }
    }
}
