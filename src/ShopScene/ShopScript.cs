/*
 * Runs a shop screen where stones buy extra characters, items and ad removal. Initialize binds
 * every button once, and OnChangeScenery resets popups and rebuilds the labels each time the
 * screen is entered. Loop refreshes the header counter and an FPS label every frame. A buy button
 * stores the item kind, number and price in instance fields and opens PopUp_Kakunin. Its PopUp_Get
 * button calls BuyItem, which reads those fields back and hands success and failure callbacks to
 * GentlemanStone.UseStone; success applies the purchase and redraws through SetListImages.
 */
using static com.dornetro.unityLibraries.LS;
namespace ShopScene
{
	using ScottGarland;

	public class ShopScript : SceneryBase, ISceneryBase
	{
		/// <summary>
		/// Selects which branch of BuyItem runs; each value is set by exactly one kind of click
		/// handler.
		/// </summary>
		private enum BuyType
		{
			EXChara,
			Clock,
			DoubleTap,
			Gold,
			OffAd
		}

		/// <summary>
		/// The next three fields carry the pending purchase from a click handler to BuyItem, so
		/// only the last buy button clicked before PopUp_Get counts.
		/// </summary>
		private ShopScript.BuyType buyingItemType;
		/// <summary>
		/// For EXChara this is the girl id (20 + slot, so 21 to 26); for Gold it is the hour
		/// multiplier 1 or 5; Clock, DoubleTap and OffAd leave it unchanged.
		/// </summary>
		private int buyingItemNumber;
		private int buyingItemPrice;
		/// <summary>
		/// Frame count and elapsed seconds that Loop accumulates for the FPS label, reset after
		/// each shown reading.
		/// </summary>
		private int FPS_frame;
		private float FPS_time;

		public ShopScript(string layoutName) : base(layoutName)
		{
		}

		/// <summary>
		/// Must run before the screen is used, since it only binds handlers and sets no labels;
		/// every Find path assumes the child exists in the layout.
		/// </summary>
		public void Initialize()
		{
			BattleMemberController.Initialize();
			BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
			for (int i = 1; i <= 6; i++)
			{
				// Copies the loop variable so each delegate keeps its own slot; capturing i
				// directly would share one variable, and every button would call
				// OnClickEXCharaBuyButton(7) after the loop ends.
				int listNumber = i;
				ClickEvent.SetOnClickEvent(this.Find("Scroll/ExChara" + listNumber + "/BuyButton"), delegate()
				{
					this.OnClickEXCharaBuyButton(listNumber);
				}, UIButtonMessage.Trigger.OnClick);
			}
			ClickEvent.SetOnClickEvent(this.Find("Scroll/SpecialItem1Clock/BuyButton"), delegate()
			{
				this.OnClickClockBuyButton();
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/SpecialItem2DoubleTap/BuyButton"), delegate()
			{
				this.OnClickDoubleTapBuyButton();
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/SpecialItem3Gold1/BuyButton"), delegate()
			{
				this.OnClickGoldBuyButton(1);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/SpecialItem4Gold5/BuyButton"), delegate()
			{
				this.OnClickGoldBuyButton(5);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/SpecialItem5OffAd/BuyButton"), delegate()
			{
				this.OnClickOffAdBuyButton();
			}, UIButtonMessage.Trigger.OnClick);
			// Closing the confirmation only hides it; the buying fields keep their values until
			// the next buy button overwrites them.
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Kakunin/PopUp_Peke"), delegate()
			{
				this.Hide(new string[]
				{
					"PopUp_Kakunin"
				});
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Kakunin/PopUp_Get"), delegate()
			{
				this.BuyItem();
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Kakunin/PopUp_BuyStone"), delegate()
			{
				Control.changeScenery("StoneBuy");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Kakunin/PopUp_FreeStone"), delegate()
			{
				// Clears onPauseFinishMode on the MainScript object before opening the offer wall;
				// the same two steps repeat for each FreeStone button.
				UnityEngine.GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				AppSetting.launchOfferWall_metaps();
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/HeaderItems/BuyStone"), delegate()
			{
				Control.changeScenery("StoneBuy");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/HeaderItems/FreeStone"), delegate()
			{
				UnityEngine.GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				AppSetting.launchOfferWall_metaps();
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Tarinai/PopUp_Peke"), delegate()
			{
				this.Hide(new string[]
				{
					"PopUp_Tarinai"
				});
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Tarinai/PopUp_BuyStone"), delegate()
			{
				Control.changeScenery("StoneBuy");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Tarinai/PopUp_FreeStone"), delegate()
			{
				UnityEngine.GameObject.Find("MainScript").GetComponent<MainScript>().onPauseFinishMode = false;
				AppSetting.launchOfferWall_metaps();
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("PopUp_Error/PopUp_Peke"), delegate()
			{
				this.Hide(new string[]
				{
					"PopUp_Error"
				});
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/Banner/Texture"), delegate()
			{
				UnityEngine.Application.OpenURL("http://moe.example/");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/Shop_TabRaidBossShop"), delegate()
			{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop", false);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/Shop_TabFarmShop"), delegate()
			{
				SceneControl.ChangeSceneWithBlackOut("FarmScene", "FarmShop", false);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/Shop_TabPVPShop"), delegate()
			{
				SceneControl.ChangeSceneWithBlackOut("PVPScene", "Shop", false);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(this.Find("Scroll/errorReport"), delegate()
			{
				// Builds the report address with the device UUID and the app id appended as query
				// parameters.
				UnityEngine.Application.OpenURL(string.Concat(new string[]
				{
					"http://app-point.example/error_report/index.html?uuid=",
					Globals.UUID,
					"&app_id=",
					Globals.dornetroAppId
				}));
			}, UIButtonMessage.Trigger.OnClick);
		}

		/// <summary>
		/// Called on each entry to the screen, so it resets state that a previous visit may have
		/// left behind. It shows the ad icon only while ad removal is not bought, and it hides all
		/// three popups. It then sets the tab visibility and the header counters, rebuilds the
		/// list, and retries pending stone work before refreshing the stone labels.
		/// </summary>
		public void OnChangeScenery()
		{
			if (!UserData.GetOffAdFlag())
			{
				AdManager instance = AdManager.GetInstance();
				instance.ShowSelect(new string[]
				{
					"IMobileIconAd_top"
				});
			}
			Control.subLayouts["BottomButtons"].SetActive(true);
			Control.subLayouts["HeaderCounter"].SetActive(true);
			this.Hide(new string[]
			{
				"PopUp_Kakunin"
			});
			this.Hide(new string[]
			{
				"PopUp_Tarinai"
			});
			this.Hide(new string[]
			{
				"PopUp_Error"
			});
			if (EnemyController.IsBoss)
			{
				Sound.BossBGM();
			}
			else
			{
				Sound.TestBGM();
			}
			// An empty user name hides the raid boss and PVP tabs; the farm tab stays visible
			// either way.
			if (UserData.getUserName() == string.Empty)
			{
				this.Hide(new string[]
				{
					"Scroll/Shop_TabRaidBossShop"
				});
				this.Hide(new string[]
				{
					"Scroll/Shop_TabPVPShop"
				});
			}
			else
			{
				this.Show(new string[]
				{
					"Scroll/Shop_TabRaidBossShop"
				});
				this.Show(new string[]
				{
					"Scroll/Shop_TabPVPShop"
				});
			}
			// Passes true here and false in Loop.
			Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, true);
			Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
			// The shop switches enemyDeathEnable off; nothing in this class sets it back.
			EnemyController.enemyDeathEnable = false;
			this.SetListImages();
			// The stone labels are refreshed only in the callback, after RetryConsumeAndPointUp
			// has run.
			GentlemanStone.RetryConsumeAndPointUp(delegate
			{
				GentlemanStone.SetGentlemanStoneImages();
			});
		}

		public void Loop()
		{
			// Runs every frame, keeping the header total current while the shop is open.
			Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, false);
			BattleMemberController.Loop();
			this.FPS_frame++;
			this.FPS_time += UnityEngine.Time.deltaTime;
			// Once at least one second has built up, shows the frames counted and restarts both
			// counters. For example, 58 frames over 1.02 s shows "58FPS", and the extra 0.02 s is
			// dropped.
			if (this.FPS_time >= 1f)
			{
				this.Find("FPS").GetComponent<UILabel>().text = string.Empty + this.FPS_frame + "FPS";
				this.FPS_time = 0f;
				this.FPS_frame = 0;
			}
		}

		/// <summary>
		/// Rebuilds every list label from saved data, on screen entry and after each successful
		/// purchase, so the list always reflects the state after the purchase.
		/// </summary>
		private void SetListImages()
		{
			for (int i = 1; i <= 6; i++)
			{
				// List slot i maps to girl id i + 20, the same mapping OnClickEXCharaBuyButton
				// uses.
				GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(i + 20, false);
				// Level 0 means the girl is not owned, which shows the exChara_notbuy overlay.
				this.Find("Scroll/ExChara" + i + "/exChara_notbuy").SetActive(realGirlData.level == 0);
				this.Find("Scroll/ExChara" + i + "/CharacterImage").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_a";
				if (realGirlData.level != 0)
				{
					// The aura sprite index is capped at 2: limitOverLevel 0, 1 and 2 use their
					// own number, and 3 or more use _aura_2.
					if (realGirlData.limitOverLevel >= 3)
					{
						this.Find("Scroll/ExChara" + i + "/Aura").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_aura_2";
					}
					else
					{
						this.Find("Scroll/ExChara" + i + "/Aura").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_aura_" + realGirlData.limitOverLevel;
					}
					this.Show(new string[]
					{
						"Scroll/ExChara" + i + "/Aura"
					});
				}
				else
				{
					this.Hide(new string[]
					{
						"Scroll/ExChara" + i + "/Aura"
					});
				}
				this.Find("Scroll/ExChara" + i + "/Name").GetComponent<UILabel>().text = "[000000]" + realGirlData.name;
				// The name suffix shows limitOverLevel + 1, or MAX at 6; for example,
				// limitOverLevel 2 gives " 3". No suffix is added at 0.
				if (realGirlData.limitOverLevel != 0)
				{
					if (realGirlData.limitOverLevel == 6)
					{
						this.Find("Scroll/ExChara" + i + "/Name").GetComponent<UILabel>().text += " [ff0000]MAX";
					}
					else
					{
						this.Find("Scroll/ExChara" + i + "/Name").GetComponent<UILabel>().text = this.Find("Scroll/ExChara" + i + "/Name").GetComponent<UILabel>().text + " [ff0000]" + (realGirlData.limitOverLevel + 1);
					}
				}
				// Not owned shows the girl's own exStonePrice; at limitOverLevel 6 the button is
				// hidden; otherwise it shows the price of the next limit-over level, from
				// GetGirlSettingBase(id, limitOverLevel + 1).
				if (realGirlData.level == 0)
				{
					this.Find("Scroll/ExChara" + i + "/BuyButton/Label").GetComponent<UILabel>().text = string.Empty + realGirlData.exStonePrice;
				}
				else if (realGirlData.limitOverLevel == 6)
				{
					this.Hide(new string[]
					{
						"Scroll/ExChara" + i + "/BuyButton"
					});
				}
				else
				{
					this.Find("Scroll/ExChara" + i + "/BuyButton/Label").GetComponent<UILabel>().text = string.Empty + GirlSetting.GetGirlSettingBase(realGirlData.id, realGirlData.limitOverLevel + 1).exStonePrice;
				}
				// Slots 1 to 4 share one description, while slots 5 and 6 each have their own
				// multiplier text.
				if (i < 5)
				{
					this.Find("Scroll/ExChara" + i + "/Text").GetComponent<UILabel>().text = "通常キャラ全員分の攻撃力";
				}
				else if (i == 5)
				{
					this.Find("Scroll/ExChara" + i + "/Text").GetComponent<UILabel>().text = "通常キャラ全員分の攻撃力×2倍";
				}
				else
				{
					this.Find("Scroll/ExChara" + i + "/Text").GetComponent<UILabel>().text = "通常キャラ全員分の攻撃力×5倍";
				}
				// Owned girls below 6 show the current and next exAttackMagnification side by
				// side; at 6 only the current one is shown.
				if (realGirlData.level == 0)
				{
					this.Find("Scroll/ExChara" + i + "/Attack").GetComponent<UILabel>().text = "現在：未購入";
				}
				else if (realGirlData.limitOverLevel != 6)
				{
					this.Find("Scroll/ExChara" + i + "/Attack").GetComponent<UILabel>().text = string.Concat(new object[]
					{
						"現在：",
						realGirlData.exAttackMagnification,
						" → ",
						GirlSetting.GetGirlSettingBase(realGirlData.id, realGirlData.limitOverLevel + 1).exAttackMagnification,
						"倍"
					});
				}
				else if (realGirlData.limitOverLevel == 6)
				{
					this.Find("Scroll/ExChara" + i + "/Attack").GetComponent<UILabel>().text = "現在：" + realGirlData.exAttackMagnification + "倍";
				}
			}
			// LV is the auto attack time divided by 1800, and Effect is the time divided by 3600.
			// For example, 5400 gives LV 3 and Effect 1.5.
			this.Find("Scroll/SpecialItem1Clock/LV").GetComponent<UILabel>().text = string.Empty + UserData.GetAutoAttackTime() / 1800f;
			this.Find("Scroll/SpecialItem1Clock/Effect").GetComponent<UILabel>().text = "現在：" + UserData.GetAutoAttackTime() / 3600f + "時間";
			// The price is 500 once the time is above 3600 and 400 otherwise, the same rule
			// OnClickClockBuyButton applies.
			if (UserData.GetAutoAttackTime() > 3600f)
			{
				this.Find("Scroll/SpecialItem1Clock/BuyButton/Label").GetComponent<UILabel>().text = "500";
			}
			else
			{
				this.Find("Scroll/SpecialItem1Clock/BuyButton/Label").GetComponent<UILabel>().text = "400";
			}
			// At 28800 or more, LV reads MAX and the button is hidden; a Clock purchase adds 1800,
			// so this is LV 16.
			if (UserData.GetAutoAttackTime() >= 28800f)
			{
				this.Find("Scroll/SpecialItem1Clock/LV").GetComponent<UILabel>().text = "MAX";
				this.Hide(new string[]
				{
					"Scroll/SpecialItem1Clock/BuyButton"
				});
			}
			int doubleTapLevel = UserData.GetDoubleTapLevel();
			// Level 1 costs 200, level 2 costs 300 and any other level costs 500, matching
			// OnClickDoubleTapBuyButton.
			if (UserData.GetDoubleTapLevel() == 1)
			{
				this.Find("Scroll/SpecialItem2DoubleTap/BuyButton/Label").GetComponent<UILabel>().text = "200";
			}
			else if (UserData.GetDoubleTapLevel() == 2)
			{
				this.Find("Scroll/SpecialItem2DoubleTap/BuyButton/Label").GetComponent<UILabel>().text = "300";
			}
			else
			{
				this.Find("Scroll/SpecialItem2DoubleTap/BuyButton/Label").GetComponent<UILabel>().text = "500";
			}
			// Level 4 shows MAX and hides the button; other levels show their number.
			if (doubleTapLevel == 4)
			{
				this.Find("Scroll/SpecialItem2DoubleTap/LV").GetComponent<UILabel>().text = "MAX";
				this.Hide(new string[]
				{
					"Scroll/SpecialItem2DoubleTap/BuyButton"
				});
			}
			else
			{
				this.Find("Scroll/SpecialItem2DoubleTap/LV").GetComponent<UILabel>().text = string.Empty + doubleTapLevel;
			}
			this.Find("Scroll/SpecialItem2DoubleTap/Effect").GetComponent<UILabel>().text = "現在：" + UserData.GetDoubleTapEffect() + "倍";
			// Both gold labels show total PPS times 3600 × hours, 3600 for the 1-hour item and
			// 18000 for the 5-hour item, the same amount that BuyItem's Gold branch adds.
			this.Find("Scroll/SpecialItem3Gold1/Effect").GetComponent<UILabel>().text = "[000000]+" + Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() * (BigInteger)3600, 1) + "[000000]G";
			this.Find("Scroll/SpecialItem4Gold5/Effect").GetComponent<UILabel>().text = "[000000]+" + Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() * (BigInteger)18000, 1) + "[000000]G";
			// Once ad removal is bought, the button is hidden and the effect text is replaced;
			// nothing here shows the button again.
			if (UserData.GetOffAdFlag())
			{
				this.Hide(new string[]
				{
					"Scroll/SpecialItem5OffAd/BuyButton"
				});
				this.Find("Scroll/SpecialItem5OffAd/Effect").GetComponent<UILabel>().text = "購入済みです";
			}
		}

		/// <summary>
		/// Static, and it reaches the layout through Control.layouts["Shop"], so it needs no
		/// instance. It writes the same count into both the header label and the confirmation popup
		/// label.
		/// </summary>
		public static void SetGentlemanStoneImage(int stoneCount)
		{
			Control.layouts["Shop"].transform.Find("Scroll/HeaderItems/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
			Control.layouts["Shop"].transform.Find("PopUp_Kakunin/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
		}

		/// <summary>
		/// Replaces both stone labels with a red error text instead of a count.
		/// </summary>
		public static void SetGentlemanStoneErrorImage()
		{
			Control.layouts["Shop"].transform.Find("Scroll/HeaderItems/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
			Control.layouts["Shop"].transform.Find("PopUp_Kakunin/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
		}

		/// <summary>
		/// Stores the pending EXChara purchase and fills PopUp_Kakunin for that girl. The price
		/// follows the same rule as the list button: the base price when not owned, otherwise the
		/// next limit-over level's price.
		/// </summary>
		private void OnClickEXCharaBuyButton(int listNumber)
		{
			int num = 20 + listNumber;
			this.buyingItemType = ShopScript.BuyType.EXChara;
			this.buyingItemNumber = num;
			GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(num, false);
			if (realGirlData.level == 0)
			{
				this.buyingItemPrice = realGirlData.exStonePrice;
				// Both aura assignments in this branch pair are overwritten by the owned/unowned
				// block further down.
				this.Find("PopUp_Kakunin/aura").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_aura_" + realGirlData.limitOverLevel;
			}
			else
			{
				this.buyingItemPrice = GirlSetting.GetGirlSettingBase(realGirlData.id, realGirlData.limitOverLevel + 1).exStonePrice;
				this.Find("PopUp_Kakunin/aura").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_aura_" + ((realGirlData.limitOverLevel + 1 <= 2) ? (realGirlData.limitOverLevel + 1) : 2);
			}
			this.Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_CharaIcon_" + realGirlData.uniqueName + "_1";
			this.Show(new string[]
			{
				"PopUp_Kakunin/aura"
			});
			this.Show(new string[]
			{
				"PopUp_Kakunin/CharacterImage"
			});
			this.Show(new string[]
			{
				"PopUp_Kakunin/Name"
			});
			// The character version uses the Name label and character image, so the ItemName
			// sprite that the item popups use is hidden.
			this.Hide(new string[]
			{
				"PopUp_Kakunin/ItemName"
			});
			this.Find("PopUp_Kakunin/Name").GetComponent<UILabel>().text = "[000000]" + realGirlData.name;
			// The popup shows the level after purchase, which is limitOverLevel + 2, or MAX at 5.
			// For example, limitOverLevel 1 shows " 3" here, while the list shows " 2".
			if (realGirlData.level != 0)
			{
				if (realGirlData.limitOverLevel == 5)
				{
					this.Find("PopUp_Kakunin/Name").GetComponent<UILabel>().text += " [ff0000]MAX";
				}
				else
				{
					this.Find("PopUp_Kakunin/Name").GetComponent<UILabel>().text = this.Find("PopUp_Kakunin/Name").GetComponent<UILabel>().text + " [ff0000]" + (realGirlData.limitOverLevel + 2);
				}
			}
			this.Find("PopUp_Kakunin/CharacterImage").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_a";
			// The final aura shows the next level's index, capped at 2: limitOverLevel 0 gives 1,
			// and 1 or more gives 2. A girl that is not owned gets no aura.
			if (realGirlData.level != 0)
			{
				if (realGirlData.limitOverLevel >= 2)
				{
					this.Find("PopUp_Kakunin/aura").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_aura_2";
				}
				else
				{
					this.Find("PopUp_Kakunin/aura").GetComponent<UISprite>().spriteName = realGirlData.uniqueName + "_aura_" + (realGirlData.limitOverLevel + 1);
				}
				this.Show(new string[]
				{
					"PopUp_Kakunin/aura"
				});
			}
			else
			{
				this.Hide(new string[]
				{
					"PopUp_Kakunin/aura"
				});
			}
			// The price label reads the stored buyingItemPrice, so it always matches what BuyItem
			// will charge.
			this.Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = string.Empty + this.buyingItemPrice + "ダイヤで購入";
			this.Show(new string[]
			{
				"PopUp_Kakunin"
			});
		}

		/// <summary>
		/// Uses the same 400/500 price split at 3600 as SetListImages. The popup switches to item
		/// mode by showing ItemName and hiding the character parts.
		/// </summary>
		private void OnClickClockBuyButton()
		{
			this.buyingItemType = ShopScript.BuyType.Clock;
			this.buyingItemPrice = 400;
			if (UserData.GetAutoAttackTime() > 3600f)
			{
				this.buyingItemPrice = 500;
			}
			this.Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialClockIcon";
			this.Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialClockName";
			this.Show(new string[]
			{
				"PopUp_Kakunin/ItemName"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/aura"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/CharacterImage"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/Name"
			});
			this.Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = string.Empty + this.buyingItemPrice + "ダイヤで購入";
			this.Show(new string[]
			{
				"PopUp_Kakunin"
			});
		}

		/// <summary>
		/// The DoubleTap price follows the same level-based rule as the list button.
		/// buyingItemNumber is left untouched because this branch of BuyItem does not read it.
		/// </summary>
		private void OnClickDoubleTapBuyButton()
		{
			this.buyingItemType = ShopScript.BuyType.DoubleTap;
			if (UserData.GetDoubleTapLevel() == 1)
			{
				this.buyingItemPrice = 200;
			}
			else if (UserData.GetDoubleTapLevel() == 2)
			{
				this.buyingItemPrice = 300;
			}
			else
			{
				this.buyingItemPrice = 500;
			}
			this.Show(new string[]
			{
				"PopUp_Kakunin/ItemName"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/aura"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/CharacterImage"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/Name"
			});
			this.Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialDoubleTapIcon";
			this.Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialDoubleTapName";
			this.Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = this.buyingItemPrice + "ダイヤで購入";
			this.Show(new string[]
			{
				"PopUp_Kakunin"
			});
		}

		/// <summary>
		/// The price is 100 stones per hour multiplier (1 gives 100, 5 gives 500), and the icon and
		/// name sprites are chosen from the same number.
		/// </summary>
		private void OnClickGoldBuyButton(int number)
		{
			this.buyingItemType = ShopScript.BuyType.Gold;
			this.buyingItemNumber = number;
			this.buyingItemPrice = 100 * number;
			this.Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialGold" + number + "Icon";
			this.Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialGold" + number + "Name";
			this.Show(new string[]
			{
				"PopUp_Kakunin/ItemName"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/aura"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/CharacterImage"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/Name"
			});
			this.Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = this.buyingItemPrice + "ダイヤで購入";
			this.Show(new string[]
			{
				"PopUp_Kakunin"
			});
		}

		/// <summary>
		/// The price label is fixed text rather than built from buyingItemPrice; both are 200.
		/// </summary>
		private void OnClickOffAdBuyButton()
		{
			this.buyingItemType = ShopScript.BuyType.OffAd;
			this.buyingItemPrice = 200;
			this.Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialOffAdIcon";
			this.Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialOffAdName";
			this.Show(new string[]
			{
				"PopUp_Kakunin/ItemName"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/aura"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/CharacterImage"
			});
			this.Hide(new string[]
			{
				"PopUp_Kakunin/Name"
			});
			this.Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = "200ダイヤで購入";
			this.Show(new string[]
			{
				"PopUp_Kakunin"
			});
		}

		/// <summary>
		/// Reached only from PopUp_Get. If IsBuyable rejects the stored price, it swaps the
		/// confirmation for PopUp_Tarinai. Otherwise it passes UseStone the price, a key naming the
		/// item, and callbacks for success and failure.
		/// </summary>
		private void BuyItem()
		{
			if (!GentlemanStone.IsBuyable(this.buyingItemPrice))
			{
				this.Hide(new string[]
				{
					"PopUp_Kakunin"
				});
				this.Show(new string[]
				{
					"PopUp_Tarinai"
				});
			}
			else
			{
				switch (this.buyingItemType)
				{
				case ShopScript.BuyType.EXChara:
					// The key appends the girl id, for example "BuyExChara23" for slot 3.
					GentlemanStone.UseStone(this.buyingItemPrice, "BuyExChara" + this.buyingItemNumber, delegate
					{
						// Re-reads the girl when the callback runs, to choose between a first
						// purchase and a limit-over step.
						GirlSetting.RealGirlData realGirlData = GirlSetting.GetRealGirlData(this.buyingItemNumber, false);
						if (realGirlData.level == 0)
						{
							UserData.BuyNewGirl(this.buyingItemNumber);
							Sound.BuyExCharacter();
						}
						else
						{
							UserData.SetGirlLimitOver(this.buyingItemNumber);
							Sound.ExCharacterLimitOver();
						}
						// Reloads battle member data before the list is rebuilt, then closes the
						// popup and refreshes the stone labels.
						BattleMemberController.ReloadAllGirlData();
						this.SetListImages();
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						GentlemanStone.SetGentlemanStoneImages();
					}, delegate
					{
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						this.Show(new string[]
						{
							"PopUp_Error"
						});
					});
					break;
				case ShopScript.BuyType.Clock:
					GentlemanStone.UseStone(this.buyingItemPrice, "BuyClock", delegate
					{
						// Adds 1800 to the auto attack time, one LV step in SetListImages.
						UserData.UpAutoAttackTime(1800);
						Sound.BuyItem();
						this.SetListImages();
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						GentlemanStone.SetGentlemanStoneImages();
					}, delegate
					{
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						this.Show(new string[]
						{
							"PopUp_Error"
						});
					});
					break;
				case ShopScript.BuyType.DoubleTap:
					GentlemanStone.UseStone(this.buyingItemPrice, "BuyDoubleTap", delegate
					{
						// Raises the level by one; SetListImages then shows the new price, or MAX
						// at level 4.
						UserData.UpDoubleTapLevel();
						Sound.BuyItem();
						this.SetListImages();
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						GentlemanStone.SetGentlemanStoneImages();
					}, delegate
					{
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						this.Show(new string[]
						{
							"PopUp_Error"
						});
					});
					break;
				case ShopScript.BuyType.Gold:
					GentlemanStone.UseStone(this.buyingItemPrice, "BuyGold" + this.buyingItemNumber, delegate
					{
						// Adds PPS × number × 3600 at the current PPS. For example, number 5 adds
						// PPS × 18000, the same amount the label showed.
						Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * (BigInteger)this.buyingItemNumber * (BigInteger)3600);
						Sound.BuyItem();
						this.SetListImages();
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						GentlemanStone.SetGentlemanStoneImages();
					}, delegate
					{
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						this.Show(new string[]
						{
							"PopUp_Error"
						});
					});
					break;
				case ShopScript.BuyType.OffAd:
					GentlemanStone.UseStone(this.buyingItemPrice, "BuyOffAd", delegate
					{
						// After the flag is set, SetListImages hides the ad-removal button, and
						// later visits skip the ad icon in OnChangeScenery.
						UserData.SetOffAdFlag();
						Sound.BuyItem();
						this.SetListImages();
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						GentlemanStone.SetGentlemanStoneImages();
					}, delegate
					{
						this.Hide(new string[]
						{
							"PopUp_Kakunin"
						});
						this.Show(new string[]
						{
							"PopUp_Error"
						});
					});
					break;
				}
			}
		}
	}
}
