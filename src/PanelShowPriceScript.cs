/*
 * Price dialog for spending gems on a sleeping kitten: waking it costs 7, and replaying a dream
 * game costs 2. PanelSleepScript sets curr_state before calling Toggle. pay() then calls back into
 * PanelSleepScript to wake the kitten or relaunch the game, or opens a purchase or no-money panel
 * when gems are short.
 */
using UnityEngine;

	public class PanelShowPriceScript : MonoBehaviour {
			public PanelSleepScript panelSleep;
			public UILabel text, price;
		
			public enum state{wake_up, replay};
			public state curr_state;
			public GameObject buttonBuy;
			public TweenScale tweenScaleNoMoney;
		
			TweenScale tweenScale;
			GameSettingsScript settings;
			PanelManagerScript panelManager;
			PanelBotScript panelBot;
//UNITY________________________________________________________________________
			void Awake()
			{
					// panelmanager
					if(GameObject.Find("UI Root"))
					{
							panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
					}
					
					if(GameObject.Find("Panel_bot"))
					{
							
							panelBot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();
							
					}
					
					
					settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
					
					
					tweenScale = GetComponent<TweenScale>();		
					curr_state = state.wake_up;
			}

			void Update () {

			}

			//-----------------------------------------------------------------------------------------

			public void Toggle()
			{
				
					// At tutorial step 11 the label reads 0, while pay() still requires 7 gems.
					if(curr_state == state.wake_up && PlayerPrefs.GetInt("tutorial", 0) == 11)
					{
							text.text = LanguageScript.get_string(31);
							price.text = "0";
							buttonBuy.transform.localPosition = new Vector3(-80, -40, 0);
					}
					else if(curr_state == state.wake_up)
					{
							text.text = LanguageScript.get_string(31);
							price.text = "7";
							buttonBuy.transform.localPosition = new Vector3(-80, -40, 0);
					}
					else if(curr_state == state.replay)
					{
							text.text = LanguageScript.get_string(32);
							price.text = "2";
							buttonBuy.transform.localPosition = new Vector3(0, -40, 0);
					}

					// The open state is read from the scale before CloseAll runs, and the tween
					// plays only if the panel was hidden, so calling Toggle on an open panel just
					// runs CloseAll.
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

			//-----------------------------------------------------------------------------------------

			public void close()
			{
					tweenScale.Toggle();
					panelSleep.toggle_same_kitte();
			}
		
			//-----------------------------------------------------------------------------------------

			public void pay()
			{	
					if(curr_state == state.wake_up && settings.emerald >= 7)
					{
							panelSleep.pay_wake_up();
							// At tutorial step 12 the kitten is woken without deducting the 7
							// gems.
							if(PlayerPrefs.GetInt("tutorial", 0) != 12)
									settings.emerald -= 7;
					}
					else if(curr_state == state.wake_up)
					{
							tweenScale.Toggle();
							// Falls back to the no-money panel when Awake found no Panel_bot.
							if(panelBot)
									panelBot.in_app_panel_toggle();
							else
									tweenScaleNoMoney.Toggle();
					}
		
					if(curr_state == state.replay && settings.emerald >= 2)
					{
							// Gems are deducted after replay_game has started its fading load
							// coroutine.
							panelSleep.replay_game();
							settings.emerald -= 2;
					}
					else if(curr_state == state.replay)
					{
							tweenScale.Toggle();
							tweenScaleNoMoney.Toggle();
					}
		
			}

	

		}
