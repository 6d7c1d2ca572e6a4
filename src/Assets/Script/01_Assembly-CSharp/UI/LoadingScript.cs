/*
 * Runs startup work one step per frame. Each Update executes the case for _loadState and then
 * advances it, so services start in a fixed order before the gameplay scene is loaded and
 * activated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


	public class LoadingScript : MonoBehaviour
	{
		[SerializeField]
		Text textLoading;

		int _loadState = 0;


		AsyncOperation asyncLoader;


        private void Update()
		{
			bool loadcomplete = true;
			// States 11 to 19 match no case and simply pass, one per frame.
			switch (_loadState)
			{
				case 0:
				{
					// The AddStatePercent arguments rise from 1 to 20 across the steps.
					LoadingControl.Instance.AddStatePercent(1);
					DeviceSpecific.Init();
					DeviceSpecific.InitLevelQuality();
					break;
				}
				case 1:
				{
					LoadingControl.Instance.AddStatePercent(2);
					LoadingControl.Instance.InitLoading();
					break;
				}
				case 2:
				{
					LoadingControl.Instance.AddStatePercent(4);
					GameDesign.Instance.SetPathLoad("Design/");
					GameDesign.Instance.LoadAllData();
                    
					break;
				}
				case 3:
				{
					LoadingControl.Instance.AddStatePercent(5);
					Pine.Unity.IAPPurchasing._this.Init();
					break;
				}
				case 4:
				{
					LoadingControl.Instance.AddStatePercent(6);
					LoadingControl.Instance.UpdateTip();

					break;
				}
				case 5:
				{
					LoadingControl.Instance.AddStatePercent(8);

					Firebase_Data.Instance.Init();
					break;
				}
				case 6:
				{
					LoadingControl.Instance.AddStatePercent(10);

					Firebase_Storage.Instance.Init();
					break;
				}
				case 7:
				{
					LoadingControl.Instance.AddStatePercent(12);

					Firebase_Analytics.Instance.Init();
					break;
				}
				case 8:
				{
                    LoadingControl.Instance.AddStatePercent(14);

                    Pine.Unity.AdsManagerController.Instance.InitAds();
                    break;
                }
                case 9:
				{
					PromotionConfig.Instance.DataLoad();
					break;
				}
				case 10:
				{
					RemoteConfigController.Instance.Initialize();
					break;
				}
				case 20:
				{
					LoadingControl.Instance.AddStatePercent(16);

					asyncLoader = SceneManager.LoadSceneAsync("SceneGameplayNew", LoadSceneMode.Single);
					// Unity stops the load at 0.9 progress while activation is off, until state 22
					// turns activation on.
					asyncLoader.allowSceneActivation = false;
				    break;
				}
				case 21:
				{
				    // Keeps _loadState at 21 until the scene data reaches 0.9 progress; a null
				    // loader passes straight through.
				    if (asyncLoader != null)
				        if (asyncLoader.progress < 0.9f) loadcomplete = false;
					break;
				}
				case 22:
				{
					LoadingControl.Instance.AddStatePercent(20);

					asyncLoader.allowSceneActivation = true;
				    break;	
				}
			}


			// Past 22 the counter keeps rising each frame without matching any case.
			if (loadcomplete) {
				_loadState++;
			} 

		}
	}
