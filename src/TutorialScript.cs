/*
 * Drives a first-run tutorial whose progress is stored in the PlayerPrefs int "tutorial" (0 to
 * 15), next to a "select_kitten" flag. While that flag is 0, the player clicks one of three
 * placeholder kittens, and valid_kitten spawns the real kitten and starts the sequence. The
 * next_step coroutine shows each step: after a delay it fills the speech bubble, icon and guide
 * arrow for the stored step. valid_step advances the stored value by one and schedules the next
 * step. UI callbacks such as shop or name_kitten report finished actions through valid_step, and
 * reaching 15 removes the tutorial UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TutorialScript : MonoBehaviour
{
    public GameObject[] all_kitten;
    public GameObject[] head_kitten;
    public CameraFollowScript cameraFollowScript;
    public UILabel text;
    public GameObject[] buttonSelect;
    public GameObject select_kitten_panel;
    public GameObject[] othersPanel;
    public GenerateKittenScript generateKitten;
    public GameObject myBubble;
    public UILabel label_bubble;
    public TweenScale tweenScaleBubble;
    public TweenPosition tweenPositionBubble;
    public TweenPosition tweenCompleted;
    public UISprite spriteInfo;
    public UIButton tweenPanelBot;
    public GameObject medal_name;
    public UILabel nameKitten;
    public GameObject unlock_laser;
    public GameObject button_learn;
    public GameObject hf_button;
    public GameObject button_yellow;
    public Transform arrow_tuto;
    public GameObject[] all_pos_arrow;
    public Color color_icon;

    public GameObject rewardedEmerald;
    /// <summary>
    /// Index 0 to 2 of the clicked placeholder; it stays 0 if no recognised kitten was hit before
    /// valid_kitten runs.
    /// </summary>
    int kitten_selected;
    public GameSettingsScript settings;
    Transform last_transform;
    /// <summary>
    /// Set once a kitten has been chosen, either here or in Awake; while it is false, Update keeps
    /// polling clicks for selection.
    /// </summary>
    bool kitten_select=false;
    /// <summary>
    /// Only assigned when a "UI Root" object exists; button_ok, toggle_current and tween_bubble
    /// call it directly, so they need that object present.
    /// </summary>
    PanelManagerScript panelManager;

    void Awake()
    {
        if (GameObject.Find("UI Root"))
            panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
 
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        // With no kitten chosen yet, the three placeholders are shown for picking and every other
        // panel is hidden until valid_kitten restores them.
        if (PlayerPrefs.GetInt("select_kitten",0)==0)
        {
            foreach (GameObject all in all_kitten)
            {
                all.SetActive(true);
            } 
            
            foreach (GameObject all in othersPanel)
            {
                NGUITools.SetActive(all, false);
            }
            NGUITools.SetActive(select_kitten_panel, true);

        }
        else
        {
            kitten_select = true;
            NGUITools.SetActive(select_kitten_panel, false);
        }
        // hf_button stays hidden during the tutorial and is only shown once it is finished, either
        // here or in close_new_item.
        NGUITools.SetActive(hf_button, false);
        // A chosen kitten with an unfinished tutorial resumes at the stored step after 1 s; with
        // no kitten chosen, nothing starts until valid_kitten. At 15 the tutorial is already done,
        // so its UI is removed and this object is deactivated.
        if (PlayerPrefs.GetInt("tutorial", 0) != 15 && PlayerPrefs.GetInt("select_kitten", 0) == 1)
        {
            StartCoroutine(next_step(1.0f));
        }
        else if (PlayerPrefs.GetInt("tutorial", 0) == 15)
        {
            NGUITools.DestroyImmediate(myBubble);
            NGUITools.SetActive(button_learn, false);
            NGUITools.SetActive(hf_button, true);
            gameObject.SetActive(false);
            this.enabled = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Closes the bubble if it is open. The scale is read before CloseAll so the state is taken as
    /// it was when pressed. Toggle reverses both tweens, and Invoke deactivates the bubble 0.5 s
    /// later by calling hide_bubble through its name as a string.
    /// </summary>
    public void button_ok()
    {
        bool is_active= false;
        if(tweenScaleBubble.transform.localScale.x>0)
        {
            is_active = true;
        }
        panelManager.CloseAll();
        if(is_active)
        {
            tweenPositionBubble.Toggle();
            tweenScaleBubble.Toggle();
            Invoke("hide_bubble",0.5f);
        }
    }

    void hide_bubble()
    {
        NGUITools.SetActive(myBubble, false);
    }
    // Update is called once per frame
    void Update()
    {
       
        // GetButton is true on every frame the button is held, so a held press repeats the raycast
        // each frame until a kitten is validated.
        if (kitten_select == false)
        {
            if (Input.GetButton("Fire1"))
            {
                select_kitten();
            }
        }

    }

    /// <summary>
    /// Casts a ray from the pointer up to 200 units against layer 18 only (mask 1 &lt;&lt; 18), and
    /// skips it when CameraInterfaceScript reports the touch is on the interface. A hit named
    /// kitten_tuto_001 to _003 sets the camera target and kitten_selected to 0, 1 or 2. Any other
    /// hit on that layer still turns following on and shows the buttons, keeping the previous
    /// target and index.
    /// </summary>
    void select_kitten()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (!CameraInterfaceScript.raycast_touch_interface())
            {
            if (Physics.Raycast(ray, out hit, 200, 1 << 18))
            {
                if (hit.transform.name == "kitten_tuto_001")
                {
                    cameraFollowScript.target = head_kitten[0].transform;
                }
                else if (hit.transform.name == "kitten_tuto_002")
                {
                    cameraFollowScript.target = head_kitten[1].transform;
                }
                else if (hit.transform.name == "kitten_tuto_003")
                {
                    cameraFollowScript.target = head_kitten[2].transform;
                }

                cameraFollowScript.follow = true;
                active_button_select();
                if (hit.transform.name == "kitten_tuto_001")
                {
                    kitten_selected = 0;
                }
                else if (hit.transform.name == "kitten_tuto_002")
                {
                    kitten_selected = 1;
                }
                else if (hit.transform.name == "kitten_tuto_003")
                {
                    kitten_selected = 2;
                }
            }
        }
    }
    void active_button_select()
    {
        foreach (GameObject all in buttonSelect)
        {
            all.SetActive(true);
        }
        text.text = LanguageScript.get_string(20);
    }

    /// <summary>
    /// Reverse of active_button_select: stops the camera follow, hides the confirm buttons and
    /// shows prompt string 21.
    /// </summary>
    public void desactive_button_select()
    {
        cameraFollowScript.follow = false;
        foreach (GameObject all in buttonSelect)
        {
            all.SetActive(false);
        }
        text.text = LanguageScript.get_string(21);
    }

    /// <summary>
    /// Persists select_kitten = 1 so later loads skip selection, then registers the cat and spawns
    /// the real kitten at the chosen placeholder's position and rotation. It hides the
    /// placeholders, restores the other panels and starts the stored step (normally 0) after 1 s.
    /// </summary>
    public void valid_kitten()
    {
        kitten_select = true;
        PlayerPrefs.SetInt("select_kitten", 1);

        NGUITools.SetActive(select_kitten_panel, false);
        settings.add_cat(kitten_selected);
        generateKitten.generate_first_kitten(all_kitten[kitten_selected].transform.position, all_kitten[kitten_selected].transform.rotation, kitten_selected);
        foreach (GameObject all in all_kitten)
        {
            all.SetActive(false);
        }

        foreach (GameObject all in othersPanel)
        {
            NGUITools.SetActive(all, true);
        }


        StartCoroutine(next_step(1f));
        settings.RefreshMoney();
    }

    /// <summary>
    /// Opposite of button_ok: other panels are always closed, and the bubble is opened only when
    /// its scale shows it closed.
    /// </summary>
    public void toggle_current()
    {
        bool is_active = false;
        if (tweenScaleBubble.transform.localScale.x > 0)
        {
            is_active = true;
        }
        panelManager.CloseAll();
        if (is_active == false)
        {
            NGUITools.SetActive(myBubble, true);
            tweenScaleBubble.PlayForward();
            tweenPositionBubble.PlayForward();
        }
    }

    /// <summary>
    /// Reads the stored step once, before the first yield, so a value written during the wait does
    /// not change which branch runs. WaitForSeconds uses scaled time, so while TutorialRunScript
    /// holds timeScale at 0.1 the delay lasts ten times longer.
    /// </summary>
    IEnumerator next_step(float time)
    {
        int current= PlayerPrefs.GetInt("tutorial", 0);
        // Stored values 2 and 7 are moved on to 3 and 8 and saved before branching. For example,
        // after watch_kitten advances 6 to 7, the step-8 bubble is shown.
        if(current==2)
        {
            PlayerPrefs.SetInt("tutorial", 3);
            current = 3;
        }
        if(current==7)
        {
            PlayerPrefs.SetInt("tutorial", 8);
            current = 8;
        }
        // Step 0 sets its text before waiting; the other steps fill the bubble only after the
        // delay.
        if(current==0)
        {
            label_bubble.text = LanguageScript.get_string(1);
            yield return new WaitForSeconds(time);
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
        }
        else if(current==1)
        {
            yield return new WaitForSeconds(time);
            label_bubble.text = LanguageScript.get_string(2);
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
       
        }
        else if(current==3)
        {
            yield return new WaitForSeconds(time);
            arrow_tuto.gameObject.SetActive(true);
            // Arrow anchors come from all_pos_arrow by fixed index; across this class indices 0 to
            // 11 are used, so the array needs at least twelve entries in that order.
            arrow_tuto.transform.position = all_pos_arrow[0].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
            label_bubble.text = LanguageScript.get_string(4);
            spriteInfo.spriteName = "icon_hunger";
            spriteInfo.color = color_icon;
            NGUITools.SetActive(button_yellow, false);
            NGUITools.SetActive(myBubble, true);
            tween_bubble();

        }
        else if(current==4)
        {
            yield return new WaitForSeconds(time);
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[1].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            label_bubble.text = LanguageScript.get_string(5);
            spriteInfo.spriteName = "new_toilet";
            spriteInfo.color = color_icon;
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
        }
        else if(current==5)
        {
            yield return new WaitForSeconds(time);
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[3].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            label_bubble.text = LanguageScript.get_string(6);
            spriteInfo.spriteName = "icon_mood";
            spriteInfo.color = color_icon;
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
        }
        else if(current==6)
        {
            yield return new WaitForSeconds(time);
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[2].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            label_bubble.text = LanguageScript.get_string(7);
            spriteInfo.spriteName = "icon_shower";
            spriteInfo.color = color_icon;
            NGUITools.SetActive(myBubble, true);
            // Unlike the other steps, step 6 plays the tweens directly instead of through
            // tween_bubble, so open panels are not closed first.
            tweenScaleBubble.PlayForward();
            tweenPositionBubble.PlayForward();
        }
        else if(current==7)
        {
            yield return new WaitForSeconds(time);
            tweenPanelBot.enabled = false;
            label_bubble.text = LanguageScript.get_string(8);
            spriteInfo.spriteName = "button_camera";
            spriteInfo.color = Color.white;
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
        }
        else if(current ==8)
        {
            yield return new WaitForSeconds(time);
            tweenPanelBot.enabled = false;
            
            // Step 8 puts the first kitten to sleep and validates itself at once, so it runs
            // straight on to step 9 after 3 s; step 9 does the same to reach 10.
            GameSettingsScript.first_kitten.action_sleep();
            label_bubble.text = LanguageScript.get_string(9);
            spriteInfo.spriteName = "icon_go_sleep";
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
            valid_step(8);
        }
        else if(current==9)
        {
            yield return new WaitForSeconds(time);
            tweenPanelBot.enabled = true;
            label_bubble.text = LanguageScript.get_string(10);
            spriteInfo.spriteName = "zoom_icon";
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
            valid_step(9);
        }
        else if(current ==10)
        {
            yield return new WaitForSeconds(time);
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[10].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            tweenPanelBot.enabled = true;
            label_bubble.text = LanguageScript.get_string(11);
            spriteInfo.spriteName = "cat_run";
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
            
        }
        else if(current ==11)
        {
            yield return new WaitForSeconds(time);
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[5].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            tweenPanelBot.enabled = true;
            label_bubble.text = LanguageScript.get_string(12);
            spriteInfo.spriteName = "potion_exp";
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
        }
        else if(current ==12)
        {
            yield return new WaitForSeconds(time);
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[9].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -180));
            tweenPanelBot.enabled = true;
            label_bubble.text = LanguageScript.get_string(13);
            spriteInfo.spriteName = "button_shop_new";
            NGUITools.SetActive(myBubble, true);
            tween_bubble();

        }
        else if (current==13)
        {
            yield return new WaitForSeconds(time);
            tweenPanelBot.enabled = true;
            label_bubble.text = LanguageScript.get_string(14);
            spriteInfo.spriteName = "icon_mood";
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
            // Step 13 also validates itself, moving to 14 after 6 s, where the naming medal
            // appears and name_kitten completes the step.
            valid_step(13);
        }

        else if (current == 14)
        {
            yield return new WaitForSeconds(time);
            tweenPanelBot.enabled = true;
            label_bubble.text = LanguageScript.get_string(15);
            NGUITools.SetActive(medal_name, true);
            spriteInfo.spriteName = "icon_mood";
            NGUITools.SetActive(myBubble, true);
            tween_bubble();
        }
        else if (current == 15)
        {
            yield return new WaitForSeconds(time);
            // Step 15 ends the tutorial one delay after it is reached.
            close_new_item();
        }
    }

    /// <summary>
    /// Points the arrow at anchor 4 for any stored step below 6; from 6 onward it does nothing.
    /// </summary>
    public void Change_arrow_wool()
    {
        if (PlayerPrefs.GetInt("tutorial", 0) < 6)
        {
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[4].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
    }

    /// <summary>
    /// Only during step 10: each call alternates the arrow between anchor 10 and anchor 6, and an
    /// arrow anywhere else goes to 10 first.
    /// </summary>
    public void Change_arrow_sleep()
    {
        if(PlayerPrefs.GetInt("tutorial", 0)== 10)
        {
            if (arrow_tuto.transform.position!=all_pos_arrow[10].transform.position)
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[10].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }
            else
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[6].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }
            
        }
    }

    /// <summary>
    /// Only during step 11: a visible arrow not yet at anchor 5 moves there with 0° rotation; if
    /// hidden or already at 5, it moves to anchor 7 at -90°. Vector3 != in Unity compares
    /// approximately.
    /// </summary>
    public void change_arrow_potion()
    {
        if (PlayerPrefs.GetInt("tutorial", 0) == 11)
        {
            if(arrow_tuto.transform.position != all_pos_arrow[5].transform.position && arrow_tuto.gameObject.activeInHierarchy)
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[5].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[7].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }
                
        }
    }

    /// <summary>
    /// Same pattern as change_arrow_potion, for step 12 with anchors 9 (rotated -180°) and 11 (0°).
    /// </summary>
    public void change_arrow_shop()
    {
        if (PlayerPrefs.GetInt("tutorial", 0) == 12)
        {
            if(arrow_tuto.transform.position != all_pos_arrow[9].transform.position && arrow_tuto.gameObject.activeInHierarchy)
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[9].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -180));
            }
            else
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[11].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
                
        }
    }

    public void Hide_arrow()
    {
        arrow_tuto.gameObject.SetActive(false);
    }

    public void button_bot_game()
    {
        
    }

    /// <summary>
    /// Closes the other panels, then plays both bubble tweens forward.
    /// </summary>
    void tween_bubble()
    {
        panelManager.CloseAll();
        tweenScaleBubble.PlayForward();
        tweenPositionBubble.PlayForward();
    }

    /// <summary>
    /// Destroys the bubble, hides the laser unlock and learn button, shows hf_button, and disables
    /// this component so Update stops polling. Unlike the finished-tutorial path in Awake, the
    /// GameObject stays active.
    /// </summary>
    public void close_new_item()
    {
        NGUITools.DestroyImmediate(myBubble);
        NGUITools.SetActive(unlock_laser, false);
        NGUITools.SetActive(button_learn, false);
        NGUITools.SetActive(hf_button, true);
        this.enabled = false;
    }

    /// <summary>
    /// Copies the label text into settings as the first kitten's name and completes step 14;
    /// valid_step then stores 15 and closes the tutorial after 1 s.
    /// </summary>
    public void name_kitten()
    {
        NGUITools.SetActive(medal_name, false);
        settings.nameFirstKitten = nameKitten.text;
        valid_step(14);
    }

    /// <summary>
    /// These handlers tie UI actions to fixed step numbers; valid_step ignores each one unless that
    /// step is the stored one.
    /// </summary>
    public void shop()
    {
        valid_step(12);
    }

    /// <summary>
    /// From step 9 this completes both 9 and 10 in one call, leaving 11 stored; from step 10 it
    /// completes only 10.
    /// </summary>
    public void play_dream()
    {
        if (PlayerPrefs.GetInt("tutorial", 0) == 9)
            valid_step(9);
        valid_step(10);
    }

    public void take_picture()
    {
        valid_step(7);
    }

    public void watch_kitten()
    {
        valid_step(6);
    }

    public void show_needs()
    {
        valid_step(2);
    }
    /// <summary>
    /// Advances only when the stored step equals step, so repeated or out-of-order calls do
    /// nothing. The delay is chosen by the completed step: 5 s after 1, 2 and 11; 7 s after 3 and
    /// 7; 3 s after 4, 8 and 9; 6 s after 5 and 13; otherwise 1 s. For example, valid_step(4) with
    /// 4 stored stores 5 and shows step 5 after 3 s.
    /// </summary>
    public void valid_step(int step)
    {
        int current = PlayerPrefs.GetInt("tutorial", 0);
        if (current==step)
        {
            float time = 1.0f;
            Debug.Log("VALID STEP " + step);
            if(current==1)
            {
                time = 5.0f;
            }
            else if(current==2)
            {
                time = 5.0f;
            }
           
            else if(current==4)
            {
                time = 3.0f;
            }
            else if(current==3)
            {
                time = 7.0f;
            }
            else if(current==5)
            {
                time = 6.0f;
            }
            else if(current==7)
            {
                time = 7.0f;
            }
            else if(current==8)
            {
                time = 3.0f;
            }
            else if(current==9)
            {
                time = 3.0f;
            }
            else if(current==11)
            {
                time = 5.0f;
            }
            else if(current==13)
            {
                time = 6.0f;
            }
            StartCoroutine(play_completed_animation());
            current++;
            PlayerPrefs.SetInt("tutorial", current);
            StartCoroutine(next_step(time));
        }
    }

    /// <summary>
    /// Slides the completed banner in, holds it for 2 s, then plays it back out; valid_step starts
    /// this alongside next_step.
    /// </summary>
    IEnumerator play_completed_animation()
    {
        tweenCompleted.PlayForward();
        yield return new WaitForSeconds(2.0f);
        tweenCompleted.PlayReverse();
    }

}
