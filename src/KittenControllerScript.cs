/*
 * Drives one virtual kitten in a Unity scene. A per-frame state machine in Update moves it with a
 * CharacterController toward a target point, plays Animator states and, on arrival, starts the
 * eating, litter, scratching-post, mirror, wool and laser activities. Idle behaviour comes from
 * the change_state coroutine, which rolls random numbers and schedules itself again through named
 * coroutines. Taps select the kitten for the camera, a second tap calls it to the player, and
 * HandleTouchScript gestures then change its pose. Public action methods called by UI and game
 * scripts set a destination, state and gait, and end with reset_cat_action. Sleep is kept per
 * kitten in PlayerPrefs as epoch seconds, so it carries over between sessions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Must sit on an object that also has the Animator, CharacterController, MoveHeadKittenScript,
/// KittenEmoteScript and KittenStatsScript components that Awake and Start fetch from the same
/// object.
/// </summary>
public class KittenControllerScript : MonoBehaviour
{

    /// <summary>
    /// The collider transform that the tap raycast must hit for call_kitten to treat a tap as
    /// touching this kitten.
    /// </summary>
    public Transform kittenCallTransform; // kitten click
    public float rate_change_state = 5;

    /// <summary>
    /// World point the kitten runs to when called; call_cat copies it into to_pos.
    /// </summary>
    public Vector3 master_transform;
    public Transform cameraTransform;
    /// <summary>
    /// Cached from the main camera in Awake. Its target field, compared with head_kitten, is how
    /// the code tells whether this kitten is the one currently followed and selected.
    /// </summary>
    CameraFollowScript _cameraFollow;

    /// <summary>
    /// walk, trot and run overwrite move_speed and damping with 0.6/0.5, 1.6/1.0 and 5/4. Damping
    /// is also changed by check_magnitude and by arrival at the player, so the inspector values
    /// only hold until the first gait change.
    /// </summary>
    public float move_speed = 5.0f;
    public float damping = 2.0f;
    /// <summary>
    /// These set the vertical part of moveDirection. Update subtracts gravity times the frame time
    /// each frame, so a jump of 12 against a gravity of 30 rises for 0.4 seconds.
    /// </summary>
    public float jump_speed = 12.0f;
    public float gravity = 30.0f;
    /// <summary>
    /// Rate factor for restore_zoom's lerp back to a 60 degree field of view.
    /// </summary>
    public float perspectiveZoomSpeed = 2;

    MoveHeadKittenScript move_head;

    Animator kitten_animator;

    /// <summary>
    /// The current behaviour. Update reads it every frame to pick the walk or game step that runs,
    /// and the other kitten reads it to decide bed spots and whether selection is allowed.
    /// </summary>
    public state curr_state;

    /// <summary>
    /// Gate for Update starting change_state. change_state clears it before its first yield, so
    /// only one loop starts, and only arrival at a walk target sets it again.
    /// </summary>
    bool can_change_state = true;
    /// <summary>
    /// Whether a second tap may call the kitten or change its pose. It is cleared while the kitten
    /// sits with the player and restored after activities or by can_call_cat_cour.
    /// </summary>
    public bool can_call_cat = true;
    /// <summary>
    /// Static, so every kitten instance shares it. It is true from call_cat until the kitten leaves
    /// the player, and while it is true no tap selects or calls any kitten.
    /// </summary>
    static bool on_cam;
    /// <summary>
    /// The go_ states are walking phases that Update turns into the matching activity state once
    /// the kitten is close enough to to_pos.
    /// </summary>
    public enum state
    {
        idle_stand, idle_sit, idle_couch, master_call, master_on, walk, go_eat, look_eat, go_look_eat, eat, on_back, play_wool, play_laser, go_mirror, play_mirror,
        go_start_poop, go_poop, poop, go_start_scrape, go_scrape, scrape, go_sleep, sleep, wake_up
    }

    public ParticleSystem sleepParticles;
    PanelSleepScript panel_sleep;
    /// <summary>
    /// Sleep length in seconds, compared with the difference of two epoch-second values; 5400 is an
    /// hour and a half.
    /// </summary>
    public int timeSleep = 5400;

    /// <summary>
    /// True while the kitten stands in front of the player after a call. Update then keeps it
    /// facing the camera and runs the stand_up timeout.
    /// </summary>
    bool master_on;

    /// <summary>
    /// Destination for kitten_walk and for every arrival check; update_pos_laser rewrites it during
    /// laser play.
    /// </summary>
    Vector3 to_pos;
    KittenEmoteScript kitten_emote;

    /// <summary>
    /// Velocity passed to CharacterController.Move each frame. kitten_walk sets its horizontal part
    /// and Update its vertical part.
    /// </summary>
    Vector3 moveDirection = Vector3.zero;
    CharacterController controller;

    /// <summary>
    /// Set after a flourish (scratch, wash or stretch) so the next random idle pick cannot be
    /// another flourish; it is cleared when a plain action is chosen.
    /// </summary>
    public bool check_double_action;
    /// <summary>
    /// The two 0 to 99 rolls drawn by change_state; they are public, so the rolls show in the
    /// inspector.
    /// </summary>
    public int tmp_action;
    public int action_in_action;

    Transform bowl_eat;

    /// <summary>
    /// Set by stand_up once the kitten starts leaving the player, so that a held press no longer
    /// cancels the timeout.
    /// </summary>
    bool training_stop;

    public HighFiveScript highFiveScript;

    /// <summary>
    /// The ball is parented to finger while it is carried or kicked, and set free again by the
    /// action coroutines.
    /// </summary>
    public Transform wool;
    public BallScript wool_script;
    /// <summary>
    /// new_action_wool is set while the kitten chases and lets a new action start on reaching the
    /// ball. action_wool is true while an action animation runs and stops the chase unless
    /// allow_run is set.
    /// </summary>
    bool new_action_wool;
    public bool action_wool;
    public Transform finger;
    /// <summary>
    /// True during a pounce on the laser dot, from the catch until jump_on_laser resumes the run;
    /// it blocks a second pounce.
    /// </summary>
    bool jump_laser;
    LaserScript laser_script;

    /// <summary>
    /// Set on the first pounce; cancel_game reads it when granting the no_laser achievement.
    /// </summary>
    bool touch_laser;

    LaserGameScript laserGameScript;

    /// <summary>
    /// The transform the camera follows. Code elsewhere treats the camera target being equal to it
    /// as "this kitten is selected".
    /// </summary>
    public Transform head_kitten;

    /// <summary>
    /// Awake replaces the first three entries with the string form of their own hash codes, so the
    /// array must hold at least three entries.
    /// </summary>
    public string[] nameHash;

    /// <summary>
    /// True for one second after a tap first selects the kitten.
    /// </summary>
    bool double_tap;

    KittenCustomizeScript kittenCusto;
    /// <summary>
    /// Suffix of this kitten's PlayerPrefs keys, taken from KittenCustomizeScript in Start. It
    /// stays 0 when that component is missing, and only reference 0 advances the day on waking.
    /// </summary>
    int reference;

    ParticleSystem dustLitterParticles;
    public ParticleSystem peeParticles;
    public ParticleSystem pooParticles;

    KittenStatsScript kittenStats;
    /// <summary>
    /// Epoch seconds at which sleep started. Start reads it from PlayerPrefs and it is written when
    /// the kitten lies down.
    /// </summary>
    int startSleep;
    /// <summary>
    /// The second kitten in two-kitten scenes. Its state decides the bed spot, panel resets and
    /// whether this kitten may be selected.
    /// </summary>
    public KittenControllerScript other_kitten;

    PanelBotScript panel_bot;
    PanelDayScript panelDay;
    GameObject _tweenMenuBot;
    HandleTouchScript handleTouch;
    GameSettingsScript settings;

    /// <summary>
    /// True until the saved tutorial step equals 15. While true, milestones are reported to
    /// tutorialScript and the litter scene always plays the poo particles.
    /// </summary>
    bool sendInfoTuto;
    TutorialScript tutorialScript;

    /// <summary>
    /// Power item levels read once in Awake. Each scales the stat reward of its activity; for
    /// example, food at level 2 adds 3000 + 2000 × 2 = 7000 hunger.
    /// </summary>
    int wool_multi;
    int laser_multi;
    int food_multi;
    int poop_multi;

    PanelPotionScript panelPotion;
    PoopGameScript poopGameScript;
    GriffoirGameScript griffoirGameScript;
    PanelInfoScript panelInfo;

    private void Awake()
    {
        // _GameSettings and Panel_sleep are looked up without a guard and must exist. The other
        // lookups below leave their field null when the object is absent, so the features that use
        // those fields must not run in such a scene.
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        move_head = GetComponent<MoveHeadKittenScript>();
        kitten_emote = GetComponent<KittenEmoteScript>();
        controller = GetComponent<CharacterController>();
        cameraTransform = Camera.main.transform;
        _cameraFollow = cameraTransform.GetComponent<CameraFollowScript>();
        if (GameObject.Find("Panel_potion"))
        {
            panelPotion = GameObject.Find("Panel_potion").GetComponent<PanelPotionScript>();
        }
        if (GameObject.Find("all_button_progress"))
        {
            panelInfo = GameObject.Find("all_button_progress").GetComponent<PanelInfoScript>();
        }
        if (GameObject.Find("Main Camera"))
        {
            if (GameObject.Find("Main Camera").GetComponent<HandleTouchScript>())
            {
                handleTouch = GameObject.Find("Main Camera").GetComponent<HandleTouchScript>();
            }
        }
        if (GameObject.Find("Laser_game"))
        {
            laserGameScript = GameObject.Find("Laser_game").GetComponent<LaserGameScript>();
        }
        if (GameObject.Find("dust_litter"))
        {
            dustLitterParticles = GameObject.Find("dust_litter").GetComponent<ParticleSystem>();
        }
        if (GameObject.Find("_Tutorial"))
        {
            tutorialScript = GameObject.Find("_Tutorial").GetComponent<TutorialScript>();
        }

        if (GameObject.Find("Poop_game"))
        {
            poopGameScript = GameObject.Find("Poop_game").GetComponent<PoopGameScript>();
        }
        if (GameObject.Find("Griffoir_game"))
        {
            griffoirGameScript = GameObject.Find("Griffoir_game").GetComponent<GriffoirGameScript>();
        }
        // Each of the first three entries becomes the decimal string of its own hash code; this
        // replaces the text in place.
        nameHash[0] = nameHash[0].GetHashCode().ToString();
        nameHash[1] = nameHash[1].GetHashCode().ToString();
        nameHash[2] = nameHash[2].GetHashCode().ToString();
        myCamera = Camera.main;
        kittenStats = GetComponent<KittenStatsScript>();
        panel_sleep = GameObject.Find("Panel_sleep").GetComponent<PanelSleepScript>();
        // Tutorial reporting stays on until the saved step is exactly 15.
        if (PlayerPrefs.GetInt("tutorial", 0) != 15)
        {
            sendInfoTuto = true;
        }
        if (GameObject.Find("Panel_bot"))
        {
            panel_bot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();
        }
        // The multipliers are read once here, so changes to the item levels during play are not
        // seen until the kitten object is reloaded.
        wool_multi = settings.get_power_item(GameSettingsScript.items.wool);
        laser_multi = settings.get_power_item(GameSettingsScript.items.laser);
        poop_multi = settings.get_power_item(GameSettingsScript.items.poop);
        food_multi = settings.get_power_item(GameSettingsScript.items.food);
        // Waypoints for the eat game's walk past the food. go_look_eat tests to_pos against these
        // same entries with ==, which matches because to_pos is always assigned straight from
        // them.
        eat_vector = new Vector3[3];
        eat_vector[0] = new Vector3(5, -0.9f, -2);
        eat_vector[1] = new Vector3(7, -0.9f, 1);
        eat_vector[2] = new Vector3(9, -0.9f, -2);

    }

    /// <summary>
    /// Removes training from the static OnTouch event, so a disabled kitten keeps no subscription;
    /// it is added again when the kitten next reaches the player.
    /// </summary>
    private void OnDisable()
    {
        HandleTouchScript.OnTouch -= training;

    }


    // Use this for initialization
    void Start()
    {
        // Start runs after every Awake in the scene. The day panel and bottom menu are optional
        // here, but wake_up and the activity methods use them.
        if (GameObject.Find("Panel_day"))
        {
            panelDay = GameObject.Find("Panel_day").GetComponent<PanelDayScript>();
        }
        if (GameObject.Find("all_button_progress"))
        {
            _tweenMenuBot = GameObject.Find("all_button_progress");
        }
        kitten_animator = GetComponent<Animator>();
        // Any kitten's Start clears the shared flag for all kittens.
        on_cam = false;

        if (GetComponent<KittenCustomizeScript>())
        {
            kittenCusto = GetComponent<KittenCustomizeScript>();
            reference = kittenCusto.reference;

        }

        // Fixed epoch. The value called now is whole seconds since this instant, cast to
        // int, and it is compared with startSleep, which is stored the same way.
        var epoch = new System.DateTime(2000, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);

        int now = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;

        // Restores saved sleep. If it has already run past timeSleep, the kitten wakes now; for
        // example, startSleep 1000 and now 7000 give 6000 > 5400. wake_up clears the saved flag,
        // so the next test falls into the idle branch.
        startSleep = PlayerPrefs.GetInt("startSleep" + reference, 0);
        if (PlayerPrefs.GetInt("sleep" + reference, 0) == 1 && now - startSleep > timeSleep)
        {
            wake_up();
            PlayerPrefs.SetInt("startSleep" + reference, 0);
        }

        // Resumes sleep without the lying-down sequence of start_sleep. Layers 1 and 2 are
        // weighted to zero, and a crossfade of 0 snaps straight into the sleep_side pose.
        if (PlayerPrefs.GetInt("sleep" + reference, 0) == 1)
        {
            curr_state = state.sleep;

            can_change_state = false;

            kitten_emote.enabled = false;

            kitten_animator.SetLayerWeight(1, 0);
            kitten_animator.SetLayerWeight(2, 0);
            kitten_animator.SetBool("sleep", true);
            kitten_animator.CrossFade("sleep_side", 0);
            // Uses the same bed spots as action_sleep. If the other kitten already sleeps or is
            // going to bed, this one takes the second spot; a lone kitten takes the middle spot
            // and gets the camera.
            if (other_kitten)
            {
                if (other_kitten.curr_state == state.sleep || other_kitten.curr_state == state.go_sleep)
                {
                    transform.position = new Vector3(2.81f, -0.945f, 8);
                }
                else
                {
                    transform.position = new Vector3(1.57f, -0.945f, 8.96f);
                }
            }
            else
            {
                transform.position = new Vector3(2.1f, -0.945f, 8.5f);
                ask_camera_to_follow();
                _cameraFollow.follow_sleep();
            }
            sleepParticles.Play();
        }
        else
        {
            curr_state = state.idle_stand;
        }
    }

    // Update is called once per frame

    float timeWhenTouch;
    void Update()
    {
        // Starts a random idle loop whenever the gate is open. change_state closes the gate at
        // once, so this fires on one frame only.
        if (can_change_state)
        {
            StartCoroutine("change_state", 0);
        }

        // A press and release within 0.1 seconds of level time counts as a tap; longer presses are
        // left to camera and gesture handling.
        if (Input.GetButtonDown("Fire1"))
        {
            timeWhenTouch = Time.timeSinceLevelLoad;
        }
        if (Input.GetButtonUp("Fire1") && Time.timeSinceLevelLoad - timeWhenTouch < 0.1f)
        {
            call_kitten();

        }

        // Walking to a random point: within 0.2 units the kitten stops and reopens the gate, so
        // the next frame starts a new change_state loop.
        if (curr_state == state.walk)
        {
            kitten_walk();
            if (check_magnitude(transform.position, to_pos, 0.2f))
            {
                can_change_state = true;
                cancel_all_pos();
                curr_state = state.idle_stand;
            }
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            Debug.Log("on_cam " + on_cam);
        }

        // The scratching post uses a wider arrival radius of 0.76, presumably because the kitten
        // stops in front of the post; arrival switches to the waiting pose and starts the scratch
        // game.
        if (curr_state == state.go_start_scrape)
        {
            kitten_walk();
            if (check_magnitude(transform.position, to_pos, 0.76f))
            {
                cancel_all_pos();
                curr_state = state.go_scrape;
                kitten_animator.SetBool("griffoir", true);
                kitten_animator.CrossFade("griffoir_wait", 0.3f);
                griffoirGameScript.Start_game();
            }
        }
        if (curr_state == state.go_scrape)
        {
            if (check_magnitude(transform.position, to_pos, 0.76f))
            {
            }
        }

        // On reaching the litter box, the poop mini game starts and the kitten holds the poop pose
        // until the game calls cancel_game.
        if (curr_state == state.go_start_poop)
        {
            kitten_walk();
            if (check_magnitude(transform.position, to_pos, 0.2f))
            {
                cancel_all_pos();
                curr_state = state.poop;
                poopGameScript.Start_game();
                kitten_animator.CrossFade("poop", 0.3f);
                kitten_animator.SetBool("poop", true);
            }
        }
        // Litter visit without the mini game: stop_poop plays the particle sequence and then sends
        // the kitten off walking.
        if (curr_state == state.go_poop)
        {
            kitten_walk();
            if (check_magnitude(transform.position, to_pos, 0.2f))
            {
                cancel_all_pos();
                curr_state = state.poop;
                kitten_animator.SetBool("scrape", true);
                kitten_animator.CrossFade("poop", 0.3f);
                StartCoroutine("stop_poop");
            }
        }

        // On reaching the bed, the start time and sleep flag are saved first, so closing the app
        // during the lie-down still counts as sleeping.
        if (curr_state == state.go_sleep)
        {
            kitten_walk();
            if (check_magnitude(transform.position, to_pos, 0.2f))
            {
                var epoch = new System.DateTime(2000, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);

                int now = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
                PlayerPrefs.SetInt("dream_run", 1);
                PlayerPrefs.SetInt("dream_jump", 1);

                startSleep = now;
                PlayerPrefs.SetInt("startSleep" + reference, startSleep);
                PlayerPrefs.SetInt("sleep" + reference, 1);
                // The sleep button only appears when this kitten is the selected one.
                if (_cameraFollow.target == head_kitten)
                {
                    panel_bot.show_sleep_button();
                }
                cancel_all_pos();
                curr_state = state.sleep;
                StartCoroutine("start_sleep");
                kitten_emote.enabled = false;
            }
        }

        if (curr_state == state.sleep)
        {
            // time_to_sleep goes to zero or below once timeSleep seconds have passed since
            // startSleep.
            if (time_to_sleep() <= 0)
            {
                wake_up();
            }
        }

        if (curr_state == state.go_mirror)
        {
            kitten_walk();
            if (check_magnitude(transform.position, to_pos, 0.2f))
            {
                // The bottom menu is hidden for the whole mirror animation and shown again when
                // the base layer returns to idle.
                _tweenMenuBot.SetActive(false);
                kittenStats.my_mood += 2000;

                kittenStats.my_fur -= 500;

                kittenStats.my_sleep -= 1500;
                kittenStats.my_hunger -= 1200;
                kittenStats.my_poop -= 100;
                cancel_all_pos();
                curr_state = state.play_mirror;

                kitten_animator.CrossFade("play_with_mirror", 0.3f);
            }
        }

        if (curr_state == state.play_mirror)
        {
            // Eases toward a yaw of 90 degrees at a rate of five times the frame time, so the
            // kitten faces the mirror while the animation plays.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 5);

            if (kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                _tweenMenuBot.SetActive(true);
                curr_state = state.idle_stand;
                can_call_cat = true;
                kitten_back_from_game();
            }
        }

        if (curr_state == state.go_look_eat)
        {
            // Steps along the three waypoints. At each point within 0.8 units, to_pos moves to the
            // next one; at the middle point the head starts looking around, and at the last the
            // kitten stops in look_eat. Otherwise it keeps walking.
            if (check_magnitude(transform.position, to_pos, 0.8f))
            {
                if (to_pos == eat_vector[0])
                {
                    to_pos = eat_vector[1];
                }
                else if (to_pos == eat_vector[1])
                {
                    move_head.active_all();
                    to_pos = eat_vector[2];
                }
                else if (to_pos == eat_vector[2])
                {
                    curr_state = state.look_eat;
                    cancel_all_pos();
                    can_call_cat = true;
                }
            }
            else
            {
                kitten_walk();

            }

        }
        if (curr_state == state.go_eat)
        {
            if (!check_magnitude(transform.position, to_pos, 0.9f))
            {
                kitten_walk();
            }
            else
            {
                // Tutorial step 3 marks the first meal.
                if (sendInfoTuto)
                {
                    tutorialScript.valid_step(3);
                }
                curr_state = state.eat;
                cancel_all_pos();
                kitten_animator.SetBool("eat", true);
                can_call_cat = true;
                // The integer overload of Random.Range excludes its upper bound, so the idle loop
                // resumes after 6 seconds, the same time that active_button_game shows the menu.
                StartCoroutine("change_state", Random.Range(6, 7));
                kittenStats.my_hunger += 3000 + 2000 * food_multi;
                kittenStats.my_poop -= 1500;
                kittenStats.my_sleep -= 1000;
                StartCoroutine("active_button_game", 6);
            }
        }

        if (curr_state == state.play_wool)
        {
            // The kitten chases while the ball reports itself available. Once it does not, the
            // rewards are applied, the ball is freed, and the kitten is sent back toward the
            // player for a high five.
            if (wool_script.available)
            {
                play_with_wool();
            }
            else
            {
                if (sendInfoTuto)
                {
                    tutorialScript.valid_step(5);
                }

                handleTouch.power_item = wool_multi;

                kittenStats.my_mood += 1500 + 1000 * wool_multi;
                kittenStats.my_fur -= 1200;
                kittenStats.my_sleep -= 1500;
                kittenStats.my_hunger -= 1200;
                kittenStats.my_poop -= 200;
                wool.parent = null;
                move_head.reset();
                cancel_all_pos();
                // Stops any pending wool coroutine before the new idle loop starts, so a late
                // release or run cannot fire after the game ends.
                StopAllCoroutines();
                kitten_animator.CrossFade("idle", 0.3f);
                StartCoroutine("change_state", 1);
                curr_state = state.idle_stand;
                can_call_cat = true;
                kitten_back_from_game();
            }
        }

        if (curr_state == state.play_laser)
        {
            // The laser game ends through cancel_game; until then, only the head and call flag are
            // reset here while the dot is unavailable.
            if (laser_script.available)
            {
                play_with_laser();
            }
            else
            {
                move_head.reset();
                can_call_cat = true;

            }
        }

        // Clears the jump flag once the controller touches ground, so the jump animation plays
        // once per jump.
        if (controller.isGrounded)
        {
            if (kitten_animator.GetBool("jump"))
            {
                kitten_animator.SetBool("jump", false);
            }
        }

        // Running to the player: the zoom eases back and, within 0.2 units, the kitten switches to
        // master_on, slows its turning and starts listening for gestures.
        if (curr_state == state.master_call)
        {
            kitten_walk();
            restore_zoom();
            if (check_magnitude(transform.position, to_pos, 0.2f))
            {
                if (sendInfoTuto)
                {
                    tutorialScript.valid_step(0);
                }
                can_call_cat = false;
                curr_state = state.master_on;
                damping = 0.5f;
                cancel_all_pos();
                kitten_emote.define_enable = true;
                kitten_animator.SetBool("master_on", true);
                master_on = true;
                master_on_wait = false;
                training_stop = false;
                // Removing before adding keeps training attached only once, even if the kitten
                // reaches the player again without leaving.
                HandleTouchScript.OnTouch -= training;
                HandleTouchScript.OnTouch += training;

            }
        }

        // While the kitten is with the player, a pending high five from a finished game starts
        // once, then the idle timeout and facing logic run.
        if (master_on)
        {
            restore_zoom();
            if (back_from_game)
            {
                back_from_game = false;
                kitten_animator.CrossFade("high_five_start", 0.3f);
            }
            // A held press stops the 6 second countdown, and clearing master_on_wait lets the next
            // frame start a fresh one, so the kitten stays while the player keeps touching.
            if (Input.GetButton("Fire1") && !training_stop)
            {
                kitten_animator.SetBool("lick", false);
                master_on_wait = false;
                StopCoroutine("stand_up");
            }

            if (!master_on_wait)
                StartCoroutine("stand_up", 6f);

            // Faces the camera on the horizontal plane only, using the camera's x and z at the
            // kitten's own height.
            Quaternion lookOnLook = Quaternion.LookRotation(new Vector3(cameraTransform.position.x, transform.position.y,
                cameraTransform.position.z) - transform.position);

            if (transform.rotation != lookOnLook)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, lookOnLook, Time.deltaTime * 5);
            }
        }

        if (Input.GetButtonDown("Jump"))
        {

            kitten_animator.SetBool("jump", true);
            // The Jump button works in every state; the resulting vertical speed is only worn off
            // by gravity below.
            moveDirection.y = jump_speed;


        }
        // Vertical speed drops by gravity times the frame time every frame. kitten_walk resets it
        // when grounded, and otherwise it keeps growing downward.
        moveDirection.y -= gravity * Time.deltaTime;

        controller.Move(moveDirection * Time.deltaTime);
    }

    /// <summary>
    /// Called by the scratch game; restarts the griffoir state at normalized time 2 on the base
    /// layer, which only applies while the kitten is at the post.
    /// </summary>
    public void kitten_scrape_now()
    {
        if (curr_state == state.go_scrape)
        {
            kitten_animator.Play("griffoir", 0, 2);
        }
    }

    /// <summary>
    /// Scratch game end: restores the camera and menu, applies the stat changes and sends the
    /// kitten back to the player for a high five.
    /// </summary>
    public void griffoir_game_over()
    {
        _cameraFollow.zoom_out();
        _tweenMenuBot.SetActive(true);
        kittenStats.my_mood += 3000;
        kittenStats.my_fur += 100;
        kittenStats.my_sleep -= 1500;
        kittenStats.my_hunger -= 800;
        kittenStats.my_poop -= 200;

        cancel_all_action();
        cancel_all_pos();
        kitten_back_from_game();
    }

    /// <summary>
    /// Common end for the mini games. The camera only zooms out for the litter and scratch games,
    /// which zoomed in. A won laser game sends the kitten to the player; a lost one, or any other
    /// game, resumes idling after 0.3 seconds.
    /// </summary>
    public void cancel_game(int level_of_win)
    {
        if (curr_state == state.poop || curr_state == state.go_scrape)
        {
            _cameraFollow.zoom_out();
        }
        cancel_all_action();
        cancel_all_pos();
        ask_camera_to_follow();
        can_call_cat = true;
        if (curr_state == state.play_laser)
        {
            TaskScript.valid_task(TaskScript.list_task.play_laser);

            handleTouch.power_item = laser_multi;
            kittenStats.my_mood += 1500 + 1000 * laser_multi;
            kittenStats.my_fur -= 1200;
            kittenStats.my_sleep -= 1500;
            kittenStats.my_hunger -= 1200;
            kittenStats.my_poop -= 200;
            if (level_of_win > 0)
            {
                // The no_laser achievement needs a win and no pounce on the dot.
                if (!touch_laser)
                {
                    HFScript.valid_hf(HFScript.list_hf.no_laser);
                }
                kitten_back_from_game();
            }
            else
                StartCoroutine("change_state", 0.3f);
        }
        else
        {
            curr_state = state.idle_stand;
            StartCoroutine("change_state", 0.3f);
        }

    }


    /// <summary>
    /// Shows the bottom menu again after the given delay; eating uses 6 seconds.
    /// </summary>
    IEnumerator active_button_game(float timer)
    {
        yield return new WaitForSeconds(timer);
        Debug.Log("active");
        _tweenMenuBot.SetActive(true);
    }

    /// <summary>
    /// Lerps a fraction of the remaining gap per frame. At 60 frames a second with speed 2, a view
    /// of 40 degrees moves about 0.67 degrees toward 60.
    /// </summary>
    void restore_zoom()
    {
        if (myCamera.fieldOfView != 60f)
        {
            myCamera.fieldOfView = Mathf.Lerp(myCamera.fieldOfView, 60f, perspectiveZoomSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// back_from_game keeps cancel_all_pos from stopping the high five while the kitten walks to
    /// the player; Update clears it on arrival and crossfades to high_five_start.
    /// </summary>
    void kitten_back_from_game()
    {
        back_from_game = true;
        kitten_animator.SetBool("high_five", true);
        StartCoroutine(end_game());
    }
    bool back_from_game;

    bool allow_run;
    Camera myCamera;

    /// <summary>
    /// Lie-down sequence: sit, then after 0.8 seconds couch, then after 1 more second silence
    /// layers 1 and 2 and sleep. The particles start 3.5 seconds later, about 5.3 seconds in total.
    /// </summary>
    IEnumerator start_sleep()
    {
        kitten_animator.SetBool("sit", true);
        yield return new WaitForSeconds(0.8f);
        kitten_animator.SetBool("couch", true);
        yield return new WaitForSeconds(1);
        kitten_animator.SetLayerWeight(1, 0);
        kitten_animator.SetLayerWeight(2, 0);
        kitten_animator.SetBool("sleep", true);
        yield return new WaitForSeconds(3.5f);
        sleepParticles.Play();
    }

    IEnumerator stop_poop()
    {

        yield return new WaitForSeconds(1);
        int random = Random.Range(0, 2);
        // Outside the tutorial a coin flip picks pee or poo; during the tutorial the poo particles
        // always play. The same roll is reused for the stop, so the matching system is stopped.
        if (sendInfoTuto == false && random == 0)
        {
            peeParticles.Play();
        }
        else
        {
            pooParticles.Play();
        }
        yield return new WaitForSeconds(3.5f);
        if (sendInfoTuto == false && random == 0)
        {
            peeParticles.Stop();
        }
        else
        {
            pooParticles.Stop();
        }
        yield return new WaitForSeconds(1);
        dustLitterParticles.Play();
        yield return new WaitForSeconds(4.5f);
        if (sendInfoTuto)
        {
            tutorialScript.valid_step(4);
        }
        // After about 10 seconds of particles and dust, the kitten wanders off and the menu and
        // calling come back; poop then gains 4000 + 2000 per power level.
        move();
        _tweenMenuBot.SetActive(true);
        can_call_cat = true;
        dustLitterParticles.Stop();
        kitten_animator.SetBool("scrape", false);
        kittenStats.my_poop += 4000 + 2000 * poop_multi;

        kittenStats.my_fur -= 2000;
    }
    IEnumerator stop_scrape()
    {

        yield return new WaitForSeconds(10);
        can_call_cat = true;
        kitten_animator.SetBool("griffoir", false);
        _tweenMenuBot.SetActive(true);
        kittenStats.my_mood += 300;
        kittenStats.my_fur += 1000;
        kittenStats.my_sleep -= 1500;
        kittenStats.my_hunger -= 800;
        kittenStats.my_poop -= 200;
    }

    /// <summary>
    /// Waits in 0.2 second steps until the base layer has left all three wool action animations,
    /// then calls the kitten to the player. A kitten stuck in one of them keeps this polling going.
    /// </summary>
    IEnumerator end_game()
    {
        bool cat_ready = false;
        if (!kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("jump_with_wool"))
        {
            if (!kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("hit_wool"))
            {
                if (!kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("hit_back_foot"))
                {
                    Debug.Log("1");
                    call_cat();
                    cat_ready = true;
                }
            }
        }

        yield return new WaitForSeconds(0.2f);
        if (!cat_ready)
        {
            StartCoroutine(end_game());
        }

    }

    /// <summary>
    /// Gesture handler, subscribed only while the kitten is with the player. go_down steps from
    /// standing to sit to couch, go_up steps back in the reverse order, roll_left rolls a lying
    /// kitten onto its back, and roll_left or go_up... roll_right or go_up brings it back to couch.
    /// </summary>
    public void training()
    {
        if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.go_down)
        {
            if (kitten_animator.GetBool("master_on"))
            {
                kitten_animator.SetBool("master_on", false);
                kitten_animator.SetBool("sit", true);
                move_head.active_all();
                kitten_emote.define_enable = true;
                curr_state = state.idle_sit;
            }
            else if (curr_state == state.idle_sit)
            {
                move_head.active_all();
                kitten_emote.define_enable = true;
                kitten_animator.SetBool("couch", true);
                curr_state = state.idle_couch;
            }
        }
        else if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.roll_left)
        {
            if (curr_state == state.idle_couch)
            {
                move_head.idle_pos();
                kitten_emote.define_enable = false;
                kitten_animator.SetBool("on_back", true);
                curr_state = state.on_back;
            }
        }
        else if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.go_up)
        {
            if (curr_state == state.on_back)
            {
                kitten_animator.SetBool("on_back", false);
                kitten_emote.define_enable = true;
                curr_state = state.idle_couch;
            }
            else if (curr_state == state.idle_couch)
            {
                kitten_animator.SetBool("couch", false);
                curr_state = state.idle_sit;
            }
            else if (curr_state == state.idle_sit)
            {
                curr_state = state.master_on;
                kitten_animator.SetBool("sit", false);
                kitten_animator.SetBool("master_on", true);
                move_head.active_all();
                kitten_emote.define_enable = true;
            }
        }
        else if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.roll_right)
        {
            if (curr_state == state.on_back)
            {
                kitten_animator.SetBool("on_back", false);
                kitten_emote.define_enable = true;
                curr_state = state.idle_couch;
            }
        }
    }


    bool master_on_wait;
    /// <summary>
    /// Timeout for the visit with the player. After the given wait, calls are re-enabled 7 seconds
    /// later, the poses are undone from on_back to couch to sit with 0.7 second gaps, and a second
    /// later the kitten leaves and idling resumes; with 6 seconds that is 8.4 seconds.
    /// </summary>
    IEnumerator stand_up(float time)
    {
        master_on_wait = true;
        yield return new WaitForSeconds(time);
        StartCoroutine("can_call_cat_cour", 7f);
        training_stop = true;
        if (kitten_animator.GetBool("on_back"))
        {
            kitten_animator.SetBool("on_back", false);
        }
        yield return new WaitForSeconds(0.7f);
        if (kitten_animator.GetBool("couch"))
        {
            kitten_animator.SetBool("couch", false);
        }
        yield return new WaitForSeconds(0.7f);
        if (kitten_animator.GetBool("sit"))
        {
            kitten_animator.SetBool("sit", false);
        }
        yield return new WaitForSeconds(1);
        on_cam = false;
        kitten_animator.SetBool("lick", false);

        StartCoroutine("change_state", 0f);
    }

    /// <summary>
    /// Zeroes movement and stops every coroutine of this component, including named ones. Action
    /// methods call it last, after setting the new state and target, so only pending timers are
    /// lost.
    /// </summary>
    void reset_cat_action()
    {
        moveDirection = Vector3.zero;
        StopAllCoroutines();
        StopCoroutine("change_state");
        StopCoroutine("stand_up");
    }

    /// <summary>
    /// The delay before the chase depends on the pose to get out of: 0.5 seconds from standing or
    /// sitting, 0.7 from couch, 1 from on its back, 0.1 otherwise.
    /// </summary>
    public void go_play_wool()
    {
        if (curr_state != state.play_wool)
        {
            if (curr_state == state.idle_stand)
            {
                ask_for_stand();
                StartCoroutine("cat_not_ready_wool", 0.5f);
            }
            else if (curr_state == state.idle_couch)
            {
                ask_for_sit();
                StartCoroutine("cat_not_ready_wool", 0.7f);
            }
            else if (curr_state == state.idle_sit)
            {
                ask_for_stand();
                StartCoroutine("cat_not_ready_wool", 0.5f);
            }
            else if (curr_state == state.on_back)
            {
                ask_for_couch();
                StartCoroutine("cat_not_ready_wool", 1f);
            }
            else
            {
                StartCoroutine("cat_not_ready_wool", 0.1f);
            }
            // The ask_for methods also start a call to the player; stopping call_cat_time here
            // keeps that call from overriding the chase.
            StopCoroutine("call_cat_time");
        }
    }

    /// <summary>
    /// After the pose change, leaves the player, clears the wool flags so the chase starts fresh,
    /// and runs toward the ball.
    /// </summary>
    IEnumerator cat_not_ready_wool(float time)
    {
        yield return new WaitForSeconds(time);
        master_on = false;
        HandleTouchScript.OnTouch -= training;
        StopCoroutine("change_state");
        cancel_all_pos();
        action_wool = false;
        new_action_wool = false;
        curr_state = state.play_wool;

        to_pos = wool.position;

        run();
        reset_cat_action();
        move_head.idle_pos();
    }

    public void go_play_laser()
    {
        if (curr_state != state.play_laser)
        {
            // The laser object is looked up again on every start, so it must exist in the scene by
            // the time this is called.
            laser_script = GameObject.Find("laser").GetComponent<LaserScript>();

            if (curr_state == state.idle_stand)
            {
                ask_for_stand();
                StartCoroutine("cat_not_ready_laser", 0.5f);
            }
            else if (curr_state == state.idle_couch)
            {
                ask_for_sit();
                StartCoroutine("cat_not_ready_laser", 0.7f);
            }
            else if (curr_state == state.idle_sit)
            {
                ask_for_stand();
                StartCoroutine("cat_not_ready_laser", 0.5f);
            }
            else if (curr_state == state.on_back)
            {
                ask_for_couch();
                StartCoroutine("cat_not_ready_laser", 1f);
            }
            else
            {
                StartCoroutine("cat_not_ready_laser", 0.1f);
            }
            StopCoroutine("call_cat_time");
        }
    }

    /// <summary>
    /// Called by the laser game to move the chase target; play_with_laser flattens it to the
    /// kitten's height each frame.
    /// </summary>
    public void update_pos_laser(Vector3 dot_pos)
    {
        to_pos = dot_pos;
    }


    // kitten waiting for laser in his head
    IEnumerator cat_not_ready_laser(float time)
    {
        yield return new WaitForSeconds(time);
        master_on = false;
        move_head.idle_pos();
        StopCoroutine("change_state");
        cancel_all_pos();
        jump_laser = false;
        curr_state = state.play_laser;
        reset_cat_action();
        run();
    }

    /// <summary>
    /// Within 0.4 units of the dot, the kitten pounces once and tells the laser game it may now be
    /// lost. Otherwise it keeps its head on the dot and walks toward it.
    /// </summary>
    void play_with_laser()
    {
        Vector3 tmp_pos = to_pos;
        tmp_pos.y = transform.position.y;
        to_pos = tmp_pos;
        if (check_magnitude(transform.position, to_pos, 0.4f) && !jump_laser)
        {
            move_head.idle_pos();
            jump_laser = true;
            cancel_all_pos();
            kitten_animator.CrossFade("catch_red_dot", 0.3f);

            StartCoroutine("jump_on_laser");
            touch_laser = true;

            laserGameScript.CanLoose();
        }
        else
        {
            if (!jump_laser)
            {
                move_head.look_at_object(to_pos);

                kitten_walk();
            }
        }
    }

    /// <summary>
    /// After the 0.8 second pounce the kitten runs again; allow_run lets kitten_walk steer before
    /// the animator reaches the run state.
    /// </summary>
    IEnumerator jump_on_laser()
    {
        yield return new WaitForSeconds(0.8f);
        run();
        allow_run = true;
        kitten_animator.CrossFade("run", 0.1f);
        yield return new WaitForSeconds(0.1f);
        jump_laser = false;

    }



    /// <summary>
    /// can_look_at pauses head tracking for 2 seconds after each action; calcul_fall makes only one
    /// fall roll run at a time.
    /// </summary>
    bool can_look_at = true;
    bool calcul_fall = true;
    /// <summary>
    /// Chases the ball at the kitten's own height while no action runs, or while an action's
    /// follow-through has set allow_run. On reaching it, one action is rolled: 0 to 19 picks the
    /// mouth jump, 20 to 49 the back-foot kick, and 50 to 99 the paw hit.
    /// </summary>
    void play_with_wool()
    {
        Vector3 tmp_pos = wool.position;
        tmp_pos.y = transform.position.y;
        to_pos = tmp_pos;
        if (!action_wool || allow_run)
        {
            kitten_walk();

            if (!action_wool) new_action_wool = true;
            if (can_look_at)
            {
                move_head.look_at_object(wool.position);
            }
        }
        if (check_magnitude(transform.position, to_pos, 0.4f))
        {
            if (new_action_wool)
            {
                move_head.idle_pos();
                new_action_wool = false;
                moveDirection = Vector3.zero;
                int rand = Random.Range(0, 100);
                allow_run = false;
                can_look_at = false;
                StopCoroutine("can_look_at_focus");
                StartCoroutine("can_look_at_focus");
                action_wool = true;
                if (rand < 20)
                {
                    //jump with wool in mouth
                    wool.GetComponent<Rigidbody>().isKinematic = true;
                    wool.parent = finger;
                    wool.transform.localPosition = new Vector3(-0.08245569f, -0.07667606f, -0.189683f);
                    wool.transform.localRotation = Quaternion.identity;
                    kitten_animator.CrossFade("jump_with_wool", 0.3f);
                    StartCoroutine("wait_jump_wool");
                }
                else if (rand < 50)
                {
                    wool.GetComponent<Rigidbody>().isKinematic = true;
                    wool.parent = finger;
                    wool.transform.localPosition = new Vector3(-0.0260925f, -0.2277048f, -0.189684f);
                    wool.transform.localRotation = Quaternion.identity;

                    kitten_animator.SetBool("hit_back_foot", true);
                    kitten_animator.CrossFade("hit_back_foot", 0.3f);
                    StartCoroutine("hit_back_foot");
                }
                else
                {
                    //hit with feets
                    kitten_animator.CrossFade("hit_wool", 0.3f);
                    StartCoroutine(hit_wool());
                }
            }
        }
    }

    /// <summary>
    /// Restarted on each action; the StopCoroutine before it keeps only the newest 2 second pause
    /// running.
    /// </summary>
    IEnumerator can_look_at_focus()
    {

        can_look_at = false;
        yield return new WaitForSeconds(2f);
        can_look_at = true;

    }
    /// <summary>
    /// Holds the ball for 2 seconds, then frees it and lets BallScript move it. Chasing resumes 0.7
    /// seconds later, and action_wool clears 0.1 seconds after that.
    /// </summary>
    IEnumerator hit_back_foot()
    {
        yield return new WaitForSeconds(2);
        wool.GetComponent<Rigidbody>().isKinematic = false;
        wool.parent = null;

        wool_script.move();
        kitten_animator.CrossFade("couch_to_sit", 0.3f);
        yield return new WaitForSeconds(0.3f);
        kitten_animator.SetBool("hit_back_foot", false);
        yield return new WaitForSeconds(0.3f);

        allow_run = true;
        kitten_animator.CrossFade("run", 0.2f);
        yield return new WaitForSeconds(0.1f);
        action_wool = false;
    }

    /// <summary>
    /// The ball is pushed 0.6 seconds into the hit, matching the contact point of the animation,
    /// and the chase resumes right after.
    /// </summary>
    IEnumerator hit_wool()
    {

        yield return new WaitForSeconds(0.6f);
        wool_script.move();
        allow_run = true;
        kitten_animator.CrossFade("run", 0.2f);
        yield return new WaitForSeconds(0.1f);
        action_wool = false;
    }

    /// <summary>
    /// Drops the ball after 1 second, throws it upward, then 1 second later moves it along the
    /// ground and resumes the chase.
    /// </summary>
    IEnumerator wait_jump_wool()
    {
        yield return new WaitForSeconds(1f);
        wool.GetComponent<Rigidbody>().isKinematic = false;
        wool.parent = null;
        yield return new WaitForSeconds(0.1f);
        wool_script.move_top();
        yield return new WaitForSeconds(1);
        wool_script.move();
        allow_run = true;
        kitten_animator.CrossFade("run", 0.2f);
        yield return new WaitForSeconds(0.1f);
        action_wool = false;
    }

    void call_kitten()
    {
        // Only colliders on physics layer 30 within 200 units are tested, and the hit must be this
        // kitten's call collider.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // First tap: selects this kitten when it is not already followed and not busy with a game,
        // eating, the food game or a shared call. It also opens the one second double_tap window.
        if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out hit, 200, 1 << 30) && curr_state != state.play_mirror && curr_state != state.play_wool &&
            curr_state != state.play_laser && curr_state != state.eat && !double_tap && _cameraFollow.target != head_kitten
            && hit.transform == kittenCallTransform && !on_cam && !FoodGameScript.isPlaying)
        {
            // With two kittens, selection is refused while the other one is busy with something
            // other than walking, sleeping or an idle pose.
            if (settings.kitten_count == 2 && other_kitten.curr_state != state.walk && other_kitten.curr_state != state.sleep
                && other_kitten.curr_state != state.go_sleep)
            {

                if (other_kitten.curr_state != state.idle_couch && other_kitten.curr_state != state.idle_sit &&
                    other_kitten.curr_state != state.idle_stand && other_kitten.curr_state != state.on_back)
                    return;
            }

            double_tap = true;
            StartCoroutine(double_tap_cour());
            ask_camera_to_follow();
            panelPotion.KittenSelected(this);
            panelInfo.KittenSelected(this);
        }
        else if (!CameraInterfaceScript.raycast_touch_interface() && !on_cam && Physics.Raycast(ray, out hit, 200, 1 << 30) && hit.transform == kittenCallTransform
            && curr_state != state.play_mirror && curr_state != state.play_wool &&
           curr_state != state.play_laser)
        {
            // Second tap, or a tap on the already followed kitten: consumes the window and, if
            // calls are allowed, brings a walking or idle-standing kitten to the player or moves
            // it one pose toward standing.
            if (double_tap || _cameraFollow.target == head_kitten)
            {
                double_tap = false;
                Debug.Log("@@");

                if (can_call_cat)
                {
                    if (curr_state == state.walk)
                    {
                        call_cat();
                    }
                    else if (curr_state == state.idle_stand)
                    {
                        // A kitten whose base clip is plain idle is called at once; any other
                        // standing clip first crossfades to run through ask_for_stand, which calls
                        // it 0.3 seconds later.
                        if (kitten_animator.GetCurrentAnimatorClipInfo(0)[0].clip.name == "idle")
                        {

                            call_cat();
                        }
                        else
                        {
                            ask_for_stand();
                        }
                        move_head.active_all();
                    }
                    else if (curr_state == state.idle_couch)
                    {
                        ask_for_sit();
                        move_head.active_all();
                    }
                    else if (curr_state == state.idle_sit)
                    {
                        ask_for_stand();
                        move_head.active_all();
                    }
                    else if (curr_state == state.on_back)
                    {
                        ask_for_couch();
                    }
                    else if (curr_state == state.sleep)
                    {
                        // Tapping a sleeping kitten toggles the sleep panel, which is given the
                        // seconds left.
                        panel_sleep.toggle(this, time_to_sleep());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Seconds of sleep left; for example, startSleep 1000, now 3000 and timeSleep 5400 give 5400 −
    /// 2000 = 3400. The result goes negative once the time is over.
    /// </summary>
    public int time_to_sleep()
    {
        var epoch = new System.DateTime(2000, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);

        int now = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
        return timeSleep - (now - startSleep);

    }

    /// <summary>
    /// Restores full sleep stat and clears the saved flag before the wake animation starts, so a
    /// reload during the stretch does not put the kitten back to sleep.
    /// </summary>
    public void wake_up()
    {
        if (_cameraFollow.target == head_kitten)
        {
            panel_bot.reset();
        }
        if (reference == 0)
        {
            panelDay.add_day();
        }
        if (sendInfoTuto)
        {
            tutorialScript.valid_step(11);
        }
        kittenStats.my_sleep = 10000;

        curr_state = state.wake_up;

        PlayerPrefs.SetInt("sleep" + reference, 0);
        settings.wake_up_kitten(reference);
        StartCoroutine("kitten_wake_up");
    }

    /// <summary>
    /// Gives 3 seconds before the stretch, then restores layers 1 and 2 and emotes, and resumes
    /// idling 1 second later.
    /// </summary>
    IEnumerator kitten_wake_up()
    {
        sleepParticles.Stop();
        cancel_all_pos();

        yield return new WaitForSeconds(3);
        kitten_animator.CrossFade("stretch", 0.3f);

        StartCoroutine("change_state", 1f);

        kitten_animator.SetLayerWeight(1, 1);
        kitten_animator.SetLayerWeight(2, 1);
        kitten_emote.enabled = true;
    }


    /// <summary>
    /// Makes the camera follow this kitten and records it as the last one selected. A sleeping
    /// kitten gets the sleep panel, and switching away from a walking or sleeping second kitten
    /// resets the bottom panel.
    /// </summary>
    public void ask_camera_to_follow()
    {
        if (curr_state == state.go_sleep)
        {
            panel_bot.kitten_sleep(this);
        }
        else if (curr_state == state.sleep)
        {
            panel_bot.kitten_sleep(this);
            panel_bot.show_sleep_button();


        }
        else
        {
            if (_cameraFollow.target != head_kitten)
            {
                if (settings.kitten_count >= 2)
                {
                    if (other_kitten.curr_state == state.walk || other_kitten.curr_state == state.sleep)
                        panel_bot.reset();
                }
            }
        }
        settings.define_last_kitten(this);
        _cameraFollow.target = head_kitten;
        _cameraFollow.follow = true;
    }

    IEnumerator double_tap_cour()
    {
        yield return new WaitForSeconds(1f);
        double_tap = false;
    }

    /// <summary>
    /// Despite the name, this starts a call: it crossfades to run and calls the kitten to the
    /// player after 0.3 seconds unless the caller stops call_cat_time.
    /// </summary>
    void ask_for_stand()
    {
        StopCoroutine("change_state");
        cancel_all_action();
        curr_state = state.idle_stand;
        cancel_all_pos();
        kitten_animator.CrossFade("run", 0.3f);
        StartCoroutine("call_cat_time", 0.3f);
    }
    void ask_for_sit()
    {
        StopCoroutine("change_state");
        cancel_all_action();
        curr_state = state.idle_sit;
        cancel_all_pos();
        kitten_animator.CrossFade("run", 0.3f);
        StartCoroutine("call_cat_time", 0.3f);
    }
    /// <summary>
    /// From on its back: couch is played, and after 1 second late_crossfade runs ask_for_sit, which
    /// starts another call timer. The call timer started here fires at 1.3 seconds.
    /// </summary>
    void ask_for_couch()
    {
        StopCoroutine("change_state");
        cancel_all_action();
        curr_state = state.idle_sit;
        cancel_all_pos();
        kitten_animator.CrossFade("couch", 0.3f);
        StartCoroutine(late_crossfade(1f));
        StartCoroutine("call_cat_time", 1.3f);
    }

    IEnumerator late_crossfade(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("late_crossfade");
        move_head.active_all();
        ask_for_sit();
    }
    IEnumerator call_cat_time(float time)
    {
        yield return new WaitForSeconds(time);
        call_cat();
    }
    /// <summary>
    /// Stops every pending coroutine, marks the shared call flag and runs toward the player's
    /// point; Update handles the arrival in master_call.
    /// </summary>
    void call_cat()
    {



        StopCoroutine("change_state");
        StopAllCoroutines();
        Debug.Log("call_cat()");
        on_cam = true;
        move_head.active_all();

        to_pos = master_transform;
        curr_state = state.master_call;

        kitten_emote.define_enable = false;
        run();
    }

    /// <summary>
    /// can_fall is set by calcul_if_can_fall. save_state holds the state to return to after a fall,
    /// which restor_last_state restores 2 seconds later.
    /// </summary>
    public bool can_fall;
    state save_state;

    /// <summary>
    /// Steers only once the base layer is in a moving animation or allow_run is set, so the kitten
    /// does not slide while a pose transition plays. Rotation eases toward to_pos at the current
    /// damping, and forward speed is applied only on the ground.
    /// </summary>
    void kitten_walk()
    {
        if (kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("trot") ||
            kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("walk") ||
            kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("run") || allow_run)
        {
            Quaternion lookOnLook = Quaternion.LookRotation(new Vector3(to_pos.x, transform.position.y,
                to_pos.z) - transform.position);

            transform.rotation = Quaternion.Slerp(transform.rotation, lookOnLook, Time.deltaTime * damping);

            if (calcul_fall)
            {

                StartCoroutine(calcul_if_can_fall());
            }

            // A pending fall is used only at run or trot speed. The kitten drops to idle_stand
            // with no motion, plays the fall matching its gait, and returns to its saved state
            // after 2 seconds.
            if (kitten_animator.GetBool("run") || kitten_animator.GetBool("trot"))
            {
                if (can_fall == true)
                {
                    can_fall = false;
                    save_state = curr_state;
                    moveDirection = Vector3.zero;
                    curr_state = state.idle_stand;
                    if (kitten_animator.GetBool("run"))
                    {
                        kitten_animator.CrossFade("fall", 0.3f);
                    }
                    if (kitten_animator.GetBool("trot"))
                    {
                        kitten_animator.CrossFade("fall_side", 0.3f);
                    }
                    StartCoroutine("restor_last_state");
                    Debug.DrawLine(transform.position, to_pos, Color.yellow);
                    return;
                }
            }

            if (controller.isGrounded)
            {
                moveDirection = Vector3.forward;
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= move_speed;
            }


        }

        Debug.DrawLine(transform.position, to_pos, Color.yellow);

    }

    /// <summary>
    /// Rolls once a second while walking; Random.Range(1, 100) gives 1 to 99, so values 1 to 4
    /// trigger, 4 in 99.
    /// </summary>
    IEnumerator calcul_if_can_fall()
    {
        calcul_fall = false;
        yield return new WaitForSeconds(1f);
        if (Random.Range(1, 100) < 5)
        {
            can_fall = true;
        }
        calcul_fall = true;
    }

    IEnumerator restor_last_state()
    {
        yield return new WaitForSeconds(2);

        curr_state = save_state;
    }

    /// <summary>
    /// Random idle loop. It waits the given time, then either sends the kitten to bed if sleep is
    /// below 100, plays a flourish or pose change when the second roll is above 80, or uses the
    /// first roll: below 70 it walks, 70 to 79 it stands, 80 to 99 it sits. Each branch schedules
    /// the next pass itself.
    /// </summary>
    IEnumerator change_state(float timer)
    {

        can_change_state = false;
        yield return new WaitForSeconds(timer);
        bool action_out = false;
        moveDirection = Vector3.zero;

        // With one kitten, the idle loop ends any shared call; with two, the flag is only cleared
        // by stand_up or the action methods.
        if (on_cam)
        {
            if (settings.kitten_count == 1)
                on_cam = false;
        }
        tmp_action = Random.Range(0, 100);
        action_in_action = Random.Range(0, 100);
        // Leaving the player forces rolls of 40 and 0, which always take the plain action branch,
        // so the kitten walks away instead of posing.
        if (master_on)
        {
            HandleTouchScript.OnTouch -= training;
            master_on = false;
            tmp_action = 40;
            action_in_action = 0;
        }

        if (kittenStats.my_sleep < 100)
        {
            action_sleep();
            tmp_action = -1;
        }

        // For example, a roll of 85 on a lying kitten picks rolling onto its back, since it is not
        // above 90; a standing kitten stretches unless its last action was also a flourish.
        if (action_in_action > 80 && tmp_action != -1)
        {
            action_out = true;
            if (curr_state == state.idle_sit)
            {
                if (action_in_action > 75 && !check_double_action)
                {
                    scratch();
                    check_double_action = true;
                }
                else
                    action_couch();
            }
            else if (curr_state == state.idle_couch)
            {
                if (action_in_action > 90 && !check_double_action)
                {
                    wash();
                    check_double_action = true;
                }
                else
                {
                    curr_state = state.on_back;
                    kitten_animator.SetBool("on_back", true);
                }
            }
            else if (curr_state == state.idle_stand && !check_double_action)
            {
                strech();
                check_double_action = true;
            }
            StartCoroutine("change_state", Random.Range(3, 9));
        }

        if (!action_out && tmp_action != -1)
        {
            check_double_action = false;

            // Below 70 a standing or sitting kitten walks, a lying kitten sits up, and one on its
            // back lies back down, so poses unwind one step at a time.
            if (tmp_action < 70)
            {
                if (curr_state != state.idle_couch && curr_state != state.on_back)
                {
                    move();
                }
                else
                {
                    if (curr_state != state.on_back)
                        action_sit();
                    else
                    {
                        action_couch();
                    }
                }
            }
            else if (tmp_action < 80)
            {
                action_stand();
            }
            else if (tmp_action < 100)
            {
                action_sit();
            }
        }
        // The flourish flags work as triggers: they are cleared 0.3 seconds later so the animation
        // plays once.
        yield return new WaitForSeconds(0.3f);
        cancel_all_action();
    }

    /// <summary>
    /// Returns whether a is closer than less_than to b. As a side effect, damping is raised to 10
    /// near the target (within 1 unit at run, 0.8 at trot or walk), so the kitten turns sharply
    /// instead of circling.
    /// </summary>
    bool check_magnitude(Vector3 a, Vector3 b, float less_than)
    {
        float dist = (a - b).magnitude;

        if (kitten_animator.GetBool("run"))
        {
            if (dist < 1f)
                damping = 10;
        }
        if (kitten_animator.GetBool("trot"))
        {
            if (dist < 0.8f)
                damping = 10;
        }
        if (kitten_animator.GetBool("walk"))
        {
            if (dist < 0.8f)
                damping = 10;
        }
        return (dist < less_than);
    }

    /// <summary>
    /// Leaves any shared call and the player, picks the bed spot by the other kitten's state, and
    /// trots there with the camera following. Ignored if already asleep.
    /// </summary>
    public void action_sleep()
    {
        if (curr_state != state.sleep)
        {
            on_cam = false;
            if (_cameraFollow.target == head_kitten)
            {
                panel_bot.kitten_sleep(this);
            }
            master_on = false;
            HandleTouchScript.OnTouch -= training;
            StopCoroutine("change_state");
            cancel_all_pos();
            move_head.idle_pos();
            if (other_kitten)
            {
                if (other_kitten.curr_state == state.sleep || other_kitten.curr_state == state.go_sleep)
                {
                    to_pos = new Vector3(2.81f, transform.position.y, 8f);
                }
                else
                {
                    to_pos = new Vector3(1.57f, transform.position.y, 8.96f);
                }
            }
            else
            {
                to_pos = new Vector3(2.1f, transform.position.y, 8.5f);
            }
            can_call_cat = true;

            curr_state = state.go_sleep;
            cancel_all_pos();
            trot();
            reset_cat_action();
            ask_camera_to_follow();
        }
    }

    /// <summary>
    /// Starts the scratching game: the kitten runs to the post with the camera zoomed in, and
    /// Update starts the game on arrival.
    /// </summary>
    public void Start_game_griffoir()
    {
        on_cam = false;
        _tweenMenuBot.SetActive(false);
        master_on = false;
        StopCoroutine("change_state");
        cancel_all_pos();
        move_head.idle_pos();
        to_pos = new Vector3(6.38f, transform.position.y, 9.34f);
        curr_state = state.go_start_scrape;
        ask_camera_to_follow();
        _cameraFollow.zoom_in();
        run();
        reset_cat_action();
    }

    /// <summary>
    /// Scratching without the game: the same walk to the post, with state go_scrape instead of
    /// go_start_scrape.
    /// </summary>
    public void action_griffoir()
    {
        on_cam = false;
        _tweenMenuBot.SetActive(false);
        master_on = false;
        StopCoroutine("change_state");
        cancel_all_pos();
        move_head.idle_pos();
        ask_camera_to_follow();
        to_pos = new Vector3(6.38f, transform.position.y, 9.34f);
        curr_state = state.go_scrape;
        cancel_all_pos();
        run();
        reset_cat_action();
    }

    /// <summary>
    /// Starts the litter game: runs to the box with the camera zoomed in, and Update starts the
    /// game on arrival.
    /// </summary>
    public void Action_poop_game()
    {
        on_cam = false;
        _tweenMenuBot.SetActive(false);
        master_on = false;
        StopCoroutine("change_state");
        cancel_all_pos();
        move_head.stop_now_purr();
        move_head.idle_pos();
        to_pos = new Vector3(11.3f, transform.position.y, 7.7f);
        curr_state = state.go_start_poop;
        ask_camera_to_follow();
        _cameraFollow.zoom_in();
        run();
        reset_cat_action();
    }

    /// <summary>
    /// Litter visit without the game; on arrival Update starts stop_poop.
    /// </summary>
    public void action_poop()
    {
        on_cam = false;
        _tweenMenuBot.SetActive(false);
        master_on = false;
        HandleTouchScript.OnTouch -= training;
        StopCoroutine("change_state");
        cancel_all_pos();
        move_head.idle_pos();
        ask_camera_to_follow();

        to_pos = new Vector3(11.3f, transform.position.y, 7.7f);

        curr_state = state.go_poop;
        cancel_all_pos();
        run();
        reset_cat_action();
    }
    /// <summary>
    /// Runs to the mirror spot; the stat changes and animation start on arrival.
    /// </summary>
    public void action_mirror()
    {
        on_cam = false;
        master_on = false;
        HandleTouchScript.OnTouch -= training;
        StopCoroutine("change_state");
        cancel_all_pos();
        move_head.stop_now_purr();
        move_head.idle_pos();
        ask_camera_to_follow();
        to_pos = new Vector3(9.8f, transform.position.y, 1);
        curr_state = state.go_mirror;
        cancel_all_pos();
        run();
        reset_cat_action();
    }

    /// <summary>
    /// strech, scratch and wash only raise a trigger bool, which change_state clears 0.3 seconds
    /// later; the emote is hidden for 4 seconds during the longer two.
    /// </summary>
    void strech()
    {
        kitten_animator.SetBool("strech", true);
    }

    void scratch()
    {
        kitten_emote.hide_emote_time(4);
        kitten_animator.SetBool("scratch", true);

    }

    void wash()
    {
        kitten_emote.hide_emote_time(4);
        kitten_animator.SetBool("wash", true);

    }

    /// <summary>
    /// action_sit, action_couch and action_stand set the pose and schedule the next idle pass in 3
    /// to 5 seconds, as the integer overload excludes 6.
    /// </summary>
    void action_sit()
    {
        curr_state = state.idle_sit;
        cancel_all_pos();
        kitten_animator.SetBool("sit", true);

        StartCoroutine("change_state", Random.Range(3, 6));
    }

    void action_couch()
    {
        curr_state = state.idle_couch;
        cancel_all_pos();
        kitten_animator.SetBool("couch", true);

        StartCoroutine("change_state", Random.Range(3, 6));
    }

    void action_stand()
    {
        curr_state = state.idle_stand;
        cancel_all_pos();
        StartCoroutine("change_state", Random.Range(3, 6));
    }

    Vector3[] eat_vector;

    /// <summary>
    /// Starts the eat game's walk past the food along eat_vector, beginning at its first point.
    /// </summary>
    public void Action_eat_game()
    {
        on_cam = false;
        _tweenMenuBot.SetActive(false);
        master_on = false;
        StopCoroutine("change_state");
        cancel_all_pos();
        move_head.stop_now_purr();
        move_head.idle_pos();
        to_pos = eat_vector[0];
        curr_state = state.go_look_eat;
        run();
        reset_cat_action();

    }

    /// <summary>
    /// Runs straight to the bowl; eating, rewards and the 6 second wait start on arrival.
    /// </summary>
    public void action_eat()
    {
        on_cam = false;
        _tweenMenuBot.SetActive(false);
        master_on = false;
        HandleTouchScript.OnTouch -= training;
        StopCoroutine("change_state");
        cancel_all_pos();
        move_head.idle_pos();

        to_pos = new Vector3(10.5f, -0.9f, -3.89f);

        curr_state = state.go_eat;
        ask_camera_to_follow();
        run();
        reset_cat_action();
    }

    /// <summary>
    /// Picks random floor points at the kitten's height until one is at least 5 units away, then
    /// trots there. The loop has no try limit, so the floor ranges must allow such a point.
    /// </summary>
    void move()
    {
        if (curr_state != state.master_call)
            move_head.idle_pos();
        Vector3 pos = transform.position;
        Vector3 tmp_dist = transform.position - pos;
        while (tmp_dist.magnitude < 5)
        {
            pos = new Vector3(Random.Range(-3.8f, 11.5f), transform.position.y, Random.Range(6.0f, -2.5f));
            tmp_dist = transform.position - pos;
        }
        to_pos = pos;
        curr_state = state.walk;
        int rand = Random.Range(0, 2);
        rand = 1;
        if (rand == 0)
        {
            walk();
        }
        else if (rand == 1)
        {
            trot();
        }


    }
    /// <summary>
    /// Called after a high five; a kitten low on sleep goes to bed instead of staying.
    /// </summary>
    public void kitten_high_five()
    {
        if (kittenStats.my_sleep <= 100)
        {
            action_sleep();
        }
    }
    /// <summary>
    /// Resets every locomotion and pose bool and stops motion. The high five is left running while
    /// back_from_game is set, so a kitten returning from a game still gets it.
    /// </summary>
    void cancel_all_pos()
    {
        allow_run = false;
        moveDirection = Vector3.zero;
        master_on = false;
        if (!back_from_game)
        {

            highFiveScript.stop_high_five();
            kitten_animator.SetBool("high_five", false);
        }
        kitten_animator.SetBool("walk", false);
        kitten_animator.SetBool("master_on", false);
        kitten_animator.SetBool("run", false);
        kitten_animator.SetBool("sit", false);
        kitten_animator.SetBool("couch", false);
        kitten_animator.SetBool("trot", false);
        kitten_animator.SetBool("eat", false);
        kitten_animator.SetBool("on_back", false);
        kitten_animator.SetBool("hit_back_foot", false);
        kitten_animator.SetBool("scrape", false);
        kitten_animator.SetBool("griffoir", false);
        kitten_animator.SetBool("eat", false);
        kitten_animator.SetBool("sleep", false);
        kitten_animator.SetBool("poop", false);
        kitten_animator.SetBool("strech", false);
        kitten_animator.SetBool("scratch", false);
        kitten_animator.SetBool("wash", false);
    }

    /// <summary>
    /// Clears only the three flourish triggers and keeps locomotion and pose.
    /// </summary>
    void cancel_all_action()
    {
        kitten_animator.SetBool("strech", false);
        kitten_animator.SetBool("scratch", false);
        kitten_animator.SetBool("wash", false);
    }

    /// <summary>
    /// walk, trot and run each clear the other gait bools first, so only one gait bool is set at a
    /// time.
    /// </summary>
    void walk()
    {
        cancel_all_pos();
        kitten_animator.SetBool("walk", true);
        move_speed = 0.6f;
        damping = 0.5f;
    }

    void trot()
    {
        cancel_all_pos();
        kitten_animator.SetBool("trot", true);
        move_speed = 1.6f;
        damping = 1.0f;
    }

    void run()
    {
        cancel_all_pos();
        kitten_animator.SetBool("run", true);
        move_speed = 5.0f;
        damping = 4f;
    }

    /// <summary>
    /// Re-enables second-tap calls after the given delay; stand_up uses 7 seconds.
    /// </summary>
    IEnumerator can_call_cat_cour(float timer)
    {
        yield return new WaitForSeconds(timer);
        can_call_cat = true;
    }

    /// <summary>
    /// The PlayerPrefs suffix, exposed for other scripts.
    /// </summary>
    public int get_reference()
    {
        return reference;
    }

    public float pushPower = 1.0f;
    /// <summary>
    /// Called by the CharacterController when it hits a collider while moving; only pins with a
    /// non-kinematic rigidbody are pushed, sideways, with a fixed force of 100 times the horizontal
    /// move direction.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Rigidbody body = hit.collider.attachedRigidbody;

        // no rigidbody, or not a pin
        if (body == null || body.isKinematic || body.tag != "quille")
            return;

        // We dont want to push objects below us
        if (hit.moveDirection.y < -0.3f)
            return;

        // Calculate push direction from move direction,
        // we only push objects to the sides never up and down
        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);

        // Apply the push
        body.AddForce(100 * pushDir);
        // Sends "touch" to every component on the pin and its children; with the default options
        // Unity logs an error if none of them has a touch method.
        body.BroadcastMessage("touch");
    }

}
