/*
 * Drives a kitten's head tracking and purring. While Fire1 is held in the master_on state, each
 * frame raycasts the pointer: hits on layer 8 become the target of every LookAtScript, and hits on
 * layer 9 start the purr. Purr volume steps up or down each frame according to the fade_in_purr
 * and fade_out_purr flags, which touches, state changes and a 1.5-second timer set. active_front
 * retries until the camera is in front, then resets and enables the look-at scripts, and idle_pos
 * stops those coroutines and puts the scripts at rest.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class MoveHeadKittenScript : MonoBehaviour
{
    public LookAtScript[] all_lookat;
    public bool tutorial_kitten;
    private bool fade_in_purr;
    private bool fade_out_purr;
    private AudioSource sound_purr;
    private bool active;
    private KittenControllerScript kittenScript;
    bool only_once_validate = false;

    void Awake()
    {
        sound_purr = GetComponent<AudioSource>();
        kittenScript = GetComponent<KittenControllerScript>();
    }
    void Start()
    {
        idle_pos();
        if (tutorial_kitten)
            active_all();
    }

    void Update()
    {
        // Touches drive tracking only in master_on. Releasing Fire1 resets every look-at script,
        // and otherwise a purr that is fading in switches to fading out once the state leaves
        // master_on.
        if (Input.GetButton("Fire1") && kittenScript && kittenScript.curr_state == KittenControllerScript.state.master_on)
        {
            current_touch();
        }
        else if (Input.GetButtonUp("Fire1"))
        {
            foreach (LookAtScript los in all_lookat)
                los.reset();
        }
        else if (fade_in_purr)
        {
            if (kittenScript.curr_state != KittenControllerScript.state.master_on)
            {
                fade_in_purr = false;
                fade_out_purr = true;
            }
        }

        if (fade_out_purr)
        {
            stop_purr();
        }
        else if (fade_in_purr)
        {
            enable_purr();
        }
    }
    public void reset()
    {
        foreach (LookAtScript lookat in all_lookat)
            lookat.reset();
    }

    bool check_pos_camera()
    {
        // Positive local z means the camera is in front of the kitten. This reads all_lookat[0],
        // so the array must not be empty.
        return (transform.InverseTransformPoint(all_lookat[0].cam_transform.position).z > 0);
    }
    public void active_all()
    {
        StartCoroutine("active_front");
    }
    IEnumerator active_front()
    {
        active = true;
        bool is_active = false;
        if (check_pos_camera()) {
            is_active = true;
            foreach (LookAtScript lookat in all_lookat)
                lookat.reset();
            foreach (LookAtScript lookat in all_lookat)
                lookat.active = true;
        }
        yield return new WaitForSeconds(0.1f);

        // The retry repeats every 0.1 seconds until the camera is in front. StopAllCoroutines in
        // idle_pos ends this loop.
        if (!is_active)
            StartCoroutine("active_front");
    }
    public void idle_pos()
    {
        // This also cancels a pending stop_purr_cour, so a purr that is fading in keeps its flags.
        StopAllCoroutines();
        active = false;
        foreach (LookAtScript los in all_lookat)
            los.idle_pos();
    }
    public void look_at_object(Vector3 focus)
    {
        if (!active)
            active_all();
        // A focus behind the kitten sends the head to rest, which also clears active, so the next
        // call enables tracking again.
        if (transform.InverseTransformPoint(focus).z > 0)
        {
            foreach (LookAtScript los in all_lookat)
                los.target = focus;
        }
        else
        {
            idle_pos();
        }
    }
    void current_touch()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
		if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out hit, 200f, (1 << 8)))
        {
            foreach (LookAtScript los in all_lookat)
                los.target = hit.point;
        }
		if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out hit, 200f, (1 << 9)))
        {
            fade_out_purr = false;
            fade_in_purr = true;
            // Restarting the timer keeps the purr going while touches keep hitting layer 9, and it
            // fades out 1.5 seconds after the last hit.
            StopCoroutine("stop_purr_cour");
            StartCoroutine("stop_purr_cour");
            if (!sound_purr.isPlaying)
            {
                sound_purr.Play();
            }
		} else {
			fade_in_purr = false;
			fade_out_purr = true;
            // Only the first touch that misses layer 9 reports look_finger to HFScript, once per
            // instance.
            if (!only_once_validate)
            {
                only_once_validate = true;
                HFScript.valid_hf(HFScript.list_hf.look_finger);
            }
        }
    }
    public void stop_now_purr()
    {
        fade_out_purr = true;
        fade_in_purr = false;
    }

    IEnumerator stop_purr_cour()
    {
        yield return new WaitForSeconds(1.5f);
        fade_out_purr = true;
        fade_in_purr = false;
    }
    void stop_purr()
    {
        if (sound_purr.volume > 0)
        {
            // At 0.02 per frame, full volume fades to silence in about 50 frames.
            sound_purr.volume -= 0.02f;
        }
    }
    void enable_purr()
    {
        if (sound_purr.volume < 1)
        {
            // At 0.005 per frame, fading in from silence takes about 200 frames.
            sound_purr.volume += 0.005f;
        }
    }
}
