/*
 * Shows a sleeping kitten's remaining sleep time as a ticking countdown and offers its dream
 * mini-games. toggle stores the kitten and the seconds left, which the run, snow-jump, wake-up and
 * replay actions then use. A game this kitten has already played goes through PanelShowPriceScript
 * in replay state, with last_game_ask recording which game was asked for. The price dialog's pay()
 * then calls back into replay_game or pay_wake_up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;


	public class PanelSleepScript : MonoBehaviour {

			public UILabel labelTime;
			public PanelShowPriceScript panelShowPrice;
			public FadingScript fadingScript;

			public TweenScale TweenScalePanelWakeUpFacebook;
			public UILabel labelFacebook;
			public GameObject[] notifDream;
		
			bool loadGame = false;
			TweenScale tweenScale;
			KittenControllerScript lastKitten;
			GameSettingsScript settings;
			int TimeSec;
			int last_game_ask;
			PanelManagerScript panelManager;
	
			void Awake ()
			{
					tweenScale = GetComponent<TweenScale>();
					settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
					
					// panelmanager
					if(GameObject.Find("UI Root"))
					{
							panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
					}
			}
	
			/// <summary>
			/// The countdown restarts itself by name, so this name-based stop ends the chain when
			/// the panel is disabled.
			/// </summary>
			void OnDisable()
			{
					StopCoroutine("remove_one_sec");
			}
	
			//--------------------------------------------------------------------------------
	
			public void toggle(KittenControllerScript kittenController, int TimeToWait)
			{
					// Stops any running countdown first, so two chains don't each subtract a
					// second.
					StopAllCoroutines();
					bool open = false;
					if (transform.localScale.x > 0)
					{
							open = true;
					}
					
					panelManager.CloseAll ();
					
					// If the window should be closed, close it
					if (!open)
					{
							tweenScale.Toggle();
					}
					lastKitten = kittenController;
					TimeSec = TimeToWait;
					format_time();
			// The dream_jump and dream_run flags drive the snow-jump ([1]) and run ([0])
			// notification badges.
			if(PlayerPrefs.GetInt("dream_jump", 0) == 0)
			{
				notifDream[1].SetActive(false);
			}
							else
			{
				notifDream[1].SetActive(true);
			}
		if(PlayerPrefs.GetInt("dream_run", 0) == 0)
			{
				notifDream[0].SetActive(false);
			}
							else
			{
				notifDream[0].SetActive(true);
			}
					StartCoroutine("remove_one_sec");
			}
			//--------------------------------------------------------------------------------
	
			public void toggle_same_kitte()
			{
					StopAllCoroutines();
					tweenScale.Toggle();
					format_time();
					StartCoroutine("remove_one_sec");
			}
	
			/// <summary>
			/// Ticks once a second without going below 0, and restarts itself instead of looping so
			/// that it stays stoppable by name.
			/// </summary>
			IEnumerator remove_one_sec()
			{
					yield return new WaitForSeconds(1.0f);
					TimeSec--;
					if(TimeSec < 0)
							TimeSec = 0;
	
					format_time();
	
					StartCoroutine("remove_one_sec");
			}
	
			//--------------------------------------------------------------------------------
	
			void format_time()
			{
					// Hours and minutes appear only when non-zero, and seconds always do. For
					// example, 3725 gives hours 1, minutes 2 and seconds 5, each followed by its
					// localized unit.
					string time = string.Empty;
					int hours = TimeSec/3600;
					int minutes = (TimeSec%3600)/60;
					int seconds = (TimeSec%60);
	 
					if(hours > 0)
							time = time + hours + LanguageScript.get_string(143) +" ";
					if(minutes > 0)
							time = time + minutes + LanguageScript.get_string(144) +" ";
					time = time + seconds + string.Empty + LanguageScript.get_string(145);
					labelTime.text = time;
			}
	
			//--------------------------------------------------------------------------------
	
			public void wake_up_kitten()
			{
					// Closes this panel through Toggle before opening the price dialog in wake-up
					// state.
					Toggle();
					panelShowPrice.curr_state = PanelShowPriceScript.state.wake_up;
					panelShowPrice.Toggle();
			}

			public void ShowPanelFacebookWakeUp()
			{
				labelFacebook.text = LanguageScript.get_string(67);
				TweenScalePanelWakeUpFacebook.Toggle();
				panelShowPrice.Toggle();
			}

			public void Close_panel_facebook()
			{
				TweenScalePanelWakeUpFacebook.Toggle();
				panelShowPrice.Toggle();
			}

			public void pay_wake_up()
			{
					lastKitten.wake_up();
					panelShowPrice.Toggle();
			}

			/// <summary>
			/// Unlike pay_wake_up, leaves the price dialog untouched.
			/// </summary>
			public void pay_wake_up_potion()
			{
					lastKitten.wake_up();
			}

			public void FacebookInvitWakeUp()
			{
				lastKitten.wake_up();
				TweenScalePanelWakeUpFacebook.Toggle();
			}
	
			public void launch_running_game()
			{
					// settings.game holds a played flag for each kitten and game: the run game at
					// the kitten reference, the snow jump at reference + 3.
					if(!settings.game[(lastKitten.get_reference())])
					{
									settings.play_game(lastKitten.get_reference(), 0);
									TaskScript.valid_task(TaskScript.list_task.play_dreams);
									notifDream[0].SetActive(false);
									PlayerPrefs.SetInt("dream_run", 0);
									GC.Collect();
									SceneManager.LoadScene("run");
					}
					else
					{
									// Remembers the requested game so replay_game launches the
									// right scene after payment.
									last_game_ask = 0;
									panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
									panelShowPrice.Toggle();
									Toggle();
					}
					
			}
	
			public void launch_jump_snow()
			{		
					if(!settings.game[(lastKitten.get_reference()+3)])
					{
									settings.play_game(lastKitten.get_reference(), 1);
									HFScript.valid_hf(HFScript.list_hf.play_dream);
									GC.Collect();
									notifDream[1].SetActive(false);
									PlayerPrefs.SetInt("dream_jump", 0);
									SceneManager.LoadScene("jump_snow");
					}
					else
					{
									last_game_ask = 1;
									panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
									panelShowPrice.Toggle();
									Toggle();
					}
			}

			/// <summary>
			/// The price dialog's pay() calls this once 2 gems are confirmed; 0 relaunches the run
			/// game and any other value the snow jump. loadGame keeps a second fading load from
			/// starting.
			/// </summary>
			public void replay_game()
			{
					if(last_game_ask == 0)
					{
							settings.play_game(lastKitten.get_reference(), 0);
							GC.Collect();
							if(!loadGame)
								StartCoroutine(LaunchRun());
					}
					else
					{
							settings.play_game(lastKitten.get_reference(), 1);
							GC.Collect();
							if(!loadGame)
								StartCoroutine(LaunchSnow());
					}
			}

            /// <summary>
            /// Fades out for the duration BeginFade returns, then loads the scene.
            /// </summary>
            IEnumerator LaunchRun()
            {
            loadGame = true;
            float fadingTime = fadingScript.BeginFade(1);
            yield return new WaitForSeconds(fadingTime);
            SceneManager.LoadScene("run");
            }

            IEnumerator LaunchSnow()
            {
            loadGame = true;
            float fadingTime = fadingScript.BeginFade(1);
            yield return new WaitForSeconds(fadingTime);
            SceneManager.LoadScene("jump_snow");
            }

			//--------------------------------------------------------------------------------
	
			void Toggle()
			{
					// Same open check as the price dialog: the tween plays only if the panel was
					// hidden before CloseAll.
					bool open = false;
					
					if (transform.localScale.x > 0)
					{
							open = true;
					}
					
					panelManager.CloseAll ();
					
					// If the window should be closed, close it
					if (!open)
					{
							tweenScale.Toggle();
					}
					
			}
	}
