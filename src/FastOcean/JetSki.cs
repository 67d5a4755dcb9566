/*
 * Drives a buoyant jet ski rigidbody on an FOcean water surface each physics step and keeps its
 * wake and spray particles in step with it. FixedUpdate reads input, which places a Target point
 * around the craft, then pushes along the flat heading and applies torque toward that Target.
 * Update and FixedUpdate both do nothing without an FOcean instance and a nearby grid. Start must
 * run first, because it collects the particle systems, trail renderers and rigidbody. Get_Input
 * also ramps engineForce up or down, and the particle emission follows that value.
 */
using UnityEngine;

namespace FastOcean
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(Rigidbody))]
    public class JetSki : Controller
    {
        // Public parameters
        public GameObject stem;   // Stem (particle)
        public GameObject trail;  // Wave trailer
        public float engineForce = 2.0f;    // The engine magnitude        
        public float engineTorque = 2.0f;   // The Jetski will rotate
                                            // Trail emit rate
        public float trailEmitRate = 1;

        // particle data
        private ParticleSystem[] parStem;
        private ParticleSystem[] parTrail;
        private MeshRenderer[] meshTrail;
        protected Vector3 localStem;      // The local position of partical stem 

        public Vector3 boost;
        public Transform Target;
        [HideInInspector]
        public Rigidbody rig;
        [HideInInspector]
        public WaypointProgressTracker traker;
        public Vector3 input_directionVector;        //Direction that user inputted

        public FBuoyancyBody body ;
        public float augular_max;
        public float augular_min;
        public float boost_in_air ;


        public void FixedUpdate()
        {

            if (FOcean.instance == null)
            { return; }

            FOceanGrid OceanGrid = FOcean.instance.ClosestGrid(transform);
            if (OceanGrid == null)
            { return; }

            // get  inputs;
            // Convert joystick input in Z-X plane, relative to main camera
            Get_Input();


            // Angle becomes the heading error as a fraction of 180°, and Dot_value = (1 - Angle)².
            // With a target 90° off, Angle is 0.5 and Dot_value is 0.25, so thrust drops to a
            // quarter while turning.
            float Dot_value = 1f;
            float Angle = 0f;

            Vector2 V1 = new Vector2(transform.forward.x, transform.forward.z);
            Vector3 Dir = (Target.position - transform.position).normalized;
            Vector2 V2 = new Vector2(Dir.x, Dir.z);
            Angle = Vector2.Angle(V1, V2);
            Angle = Angle / 180f;
            Dot_value = 1f - Angle;
            Dot_value = Dot_value * Dot_value;
            // The two 2D vectors are promoted to z = 0, so the cross product's z sign tells which
            // side the target lies on. With forward (0,1) and the target to the left at (-1,0), z
            // = 1 and Angle turns negative, so the torque below turns the craft left. A target to
            // the right keeps Angle positive and turns it right.
            if (Vector3.Cross(V1, V2).z > 0f)
            {
                Angle = -Angle;
            }

            if (rig != null)
            {
                // 防止重量太轻，在波峰会出现的小噗的情况
                if (rig.mass > 0.01f)
                {
                    // Motion
                    rig.AddForce(engineForce * new Vector3(transform.forward.x, 0.0f, transform.forward.z) * ( Dot_value + boost_in_air ) );
                    // Torque scales with the signed error. A 45° error gives Angle 0.25, so a
                    // quarter of engineTorque is applied about the craft's up axis.
                    rig.AddTorque(engineTorque * Angle  * transform.up);

                }

                // 随尾浪作用
                if (parTrail != null)
                {
                    foreach (ParticleSystem par in parTrail)
                    {
                        par.gameObject.layer = FOcean.instance.layerDef.traillayer;
                        ParticleSystem.MainModule main = par.main;
                        // startRotation takes radians while eulerAngles gives degrees, hence the
                        // Deg2Rad conversion.
                        main.startRotation = transform.rotation.eulerAngles.y * Mathf.Deg2Rad ;                         // Wave trailer's position 

                        // Control start rotation based on boatForward vector, Auto
                        ParticleSystem.EmissionModule emiss = par.emission;
                        // The trail emits only while engineForce is nonzero and the ocean has a
                        // trailer. Its rate is engineForce * trailEmitRate, for example 2 per
                        // second at force 2 and rate 1.
                        emiss.enabled = (engineForce != 0.0f) && FOcean.instance.envParam.trailer != null;

                        // Set wave trailer's rate based on input vertical value
                        emiss.rateOverTime = new ParticleSystem.MinMaxCurve(engineForce * trailEmitRate);

                    }

                }

                // 帆船随尾浪作用
                if (meshTrail != null)
                {
                    foreach (MeshRenderer mesh in meshTrail)
                    {
                        mesh.gameObject.layer = FOcean.instance.layerDef.traillayer;
                    }
                }

                // 喷泉随水起伏
                if (parStem != null)
                {
                    foreach (ParticleSystem par in parStem)
                    {

                        ParticleSystem.EmissionModule emiss = par.emission;
                        emiss.enabled = (engineForce != 0.0f);

                        if (emiss.enabled)
                        {

                            // The stem's local offset is turned into a world point, and the
                            // ocean's surface displacement is sampled there.
                            Vector3 t = transform.TransformPoint(localStem);
                            Vector3 displace;
                            // Set right stem position 
                            FOcean.instance.GetSurDisplace(t, out displace, OceanGrid);

                            // Set right stem position 
                            if (displace.y > 0.0f)
                            {
                                par.transform.position = new Vector3(t.x, displace.y + t.y, t.z);       // stem position, Auto                                 
                            }
                            else
                            {
                                // When the surface displacement is not above zero, spray is
                                // switched off for this step instead of being placed.
                                emiss.enabled = false;
                            }
                        }
                    }
                }

            }
        }

        // Use this for initialization
        public virtual void Start()
        {
            // Get the particle system
            if (stem != null)
            {
                parStem = stem.GetComponentsInChildren<ParticleSystem>();
                localStem = stem.transform.localPosition;

            }

            if (trail != null)
            {
                parTrail = trail.GetComponentsInChildren<ParticleSystem>();
                meshTrail = trail.GetComponentsInChildren<MeshRenderer>();
            }

            // Get the controlled rigidbody 
            rig = GetComponent<Rigidbody>();

            traker = GetComponent<WaypointProgressTracker>();
        }

        // Use this for updating GUI text
        public void Update()
        {
            if (FOcean.instance == null)
            { return; }

            FOceanGrid OceanGrid = FOcean.instance.ClosestGrid(transform);
            if (OceanGrid == null)
            { return; }


            UpdateGUI(OceanGrid);
        }

        public void Get_Input()
        {
            //Gets the vertical and horizontal buttons that are held down

            float ver = ETCInput.GetButtonValue("haut") - ETCInput.GetButtonValue("bas")
            
            
            ;  // use ETCInput here

            float hor = (ETCInput.GetButtonValue("droite") - ETCInput.GetButtonValue("gauche") ); // use ETCInput here

            // Keyboard axes are added on top of the on-screen buttons, so holding both can give a
            // magnitude of 2 on one axis.
            hor = hor + Input.GetAxis("Horizontal");
            ver = ver + Input.GetAxis("Vertical");
            //Puts it into a direction that represents what way the user wants to go

            input_directionVector = new Vector3( hor , 0f, ver);

            // Any input allows the buoyancy body to spin up to augular_max. With no input it is
            // capped at augular_min.
            if (input_directionVector != Vector3.zero)
            {
                body.maxAngularVelocity = augular_max ; 
            }
            else
            {
                body.maxAngularVelocity = augular_min; 
            }
            //Converts the direction to a perspective View of the Camera
            input_directionVector = Camera.main.transform.TransformDirection(input_directionVector);

            if (ETCInput.GetButton("haut") ||   (Input.GetAxis("Vertical") !=  0 ) )
            {
                // boost.x is the target force, boost.y the ramp-up rate and boost.z the decay
                // rate. From 0, with boost.x 10, boost.y 5 and a 0.02 s step, t is 0.1, so the
                // force reaches 1 after one step.
                engineForce = Mathf.Lerp(engineForce, boost.x, Time.fixedDeltaTime * boost.y); 
            }
            else
            {
                engineForce = Mathf.Lerp(engineForce, 0f, Time.fixedDeltaTime * boost.z); 
            }

            // Target sits up to 5 units ahead and 5 to the side, scaled by the input. With no
            // input it sits on the craft itself.
            Target.transform.position = transform.position + transform.forward * ver*5f  + transform.right * hor*5f  ; 
        }

    }
}
