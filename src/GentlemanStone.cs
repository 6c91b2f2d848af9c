/*
 * Tracks a premium currency whose balance lives on a point server, caching the last fetched value
 * locally. Initialize sets up in-app purchasing and the product lists on its first call, and
 * refreshes the balance display for the current scene on every call. BuyStone buys an Android
 * product by pack size, and on success UpStone credits the server and reloads the balance; amounts
 * the server refuses are queued in PlayerPrefs. RetryConsumeAndPointUp later consumes outstanding
 * Android purchases and replays that queue, while antiDoubleBuy blocks a second purchase while one
 * is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries.L2;

public class GentlemanStone {
	
	/// <summary>
	/// Assignments are discarded, so the value changes only through LoadFromServer.
	/// </summary>
	public static int stoneCount {
		get{
			return stoneCount_private;
		}
		set{
		}
	}
	static private int stoneCount_private = 0;
	
	/// <summary>
	/// Server key for this user, built once from the device UUID and the app id.
	/// </summary>
	static private string appUUID = string.Empty;
	
	static private PointServerUtils pointUtils = PointServerUtils.GetInstance();
	
	static private bool initialized = false;
	
	/// <summary>
	/// Android ids end in the pack size after "stone_", which RetryConsumeAndPointUp parses back
	/// into an amount.
	/// </summary>
	static string[] buyableItemList_Android;
	static string[] buyableItemList_iOS;
	
	public static bool antiDoubleBuy = false;
	
	public static void Initialize(){
		if(initialized){
			SetGentlemanStoneImages();
			
			//このアプリ起動時中に初めて行うBuyStone命令が来たらフラグをtrueにして
			//途中でユーザーに追加白金を買わせないようにする
			antiDoubleBuy = false;
			return;
		}
		
		initialized = true;
		
		if(appUUID == string.Empty){
			appUUID = Globals.UUID + "_" + Globals.dornetroAppId;
		}
		
		string key3 = "YOUR_BLOWFISH_KEY";
		string target3 = "YOUR_ENCRYPTED_IAP_KEY";
		
		IAP.init(Blowfish.GetDornetroBlowfishDecodedText(target3, key3));
		
		buyableItemList_Android = new string[]{"stone_100","stone_300","stone_500","stone_1100","stone_2000","stone_5400","stone_10000"};
		buyableItemList_iOS = new string[]{"com.MIVATRA.moneyPigFarm.stone120","com.MIVATRA.moneyPigFarm.stone360","com.MIVATRA.moneyPigFarm.stone1000","com.MIVATRA.moneyPigFarm.stone2000","com.MIVATRA.moneyPigFarm.stone5400","com.MIVATRA.moneyPigFarm.stone10000"};
		
		SetGentlemanStoneImages();
		
		//このアプリ起動時中に初めて行うBuyStone命令が来たらフラグをtrueにして
		//途中でユーザーに追加白金を買わせないようにする
		antiDoubleBuy = false;
	}
	
	
	/// <summary>
	/// The server returns -1 on failure. The cache is then zeroed, so IsBuyable refuses purchases
	/// until a later load succeeds.
	/// </summary>
	public static void LoadFromServer(Action successAction,Action failedActoin){
		int _stoneCount = pointUtils.GetPointByServer(appUUID);
		if(_stoneCount != -1){
		    stoneCount_private = _stoneCount;
			successAction();
		}else{
		    stoneCount_private = 0;
			failedActoin();
		}
		
	}
	
	/// <summary>
	/// Only the four listed scenes are refreshed; in any other scene no server call is made.
	/// </summary>
	public static void SetGentlemanStoneImages(){
		switch (Application.loadedLevelName){
		case "ShopScene":
			LoadFromServer(
						()=>{
							ShopScene.ShopScript.SetGentlemanStoneImage(stoneCount);
							ShopScene.BuyStoneScript.SetGentlemanStoneImage(stoneCount);
						},
						()=>{
							ShopScene.ShopScript.SetGentlemanStoneErrorImage();
							ShopScene.BuyStoneScript.SetGentlemanStoneImage(stoneCount);
						}
			);
			break;
		case "RaidBossScene":
			LoadFromServer(
				()=>{
					RaidBossScene.RaidBossTopScript.SetGentlemanStoneImage(stoneCount);
					RaidBossScene.RaidBossShopScript.SetGentlemanStoneImage(stoneCount);
				},
				()=>{
					RaidBossScene.RaidBossTopScript.SetGentlemanStoneErrorImage();
					RaidBossScene.RaidBossShopScript.SetGentlemanStoneErrorImage();
				}
			);
			break;
		case "FarmScene":
			LoadFromServer(
				()=>{
					FarmScene.FarmShopScript.SetGentlemanStoneImage(stoneCount);
				},
				()=>{
					FarmScene.FarmShopScript.SetGentlemanStoneErrorImage();
				}
			);
			break;
		case "PVPScene":
			LoadFromServer(
				()=>{
					PVPScene.PVPTop.SetGentlemanStoneImage(stoneCount);
					PVPScene.PVPShop.SetGentlemanStoneImage(stoneCount);
				},
				()=>{
					PVPScene.PVPTop.SetGentlemanStoneErrorImage();
					PVPScene.PVPShop.SetGentlemanStoneErrorImage();
				}
			);
			break;
		}
	}
	
	/// <summary>
	/// buyCount must be one of the seven pack sizes keyed below; any other value throws from the
	/// dictionary lookup.
	/// </summary>
	public static void BuyStone(int buyCount,Action successAction,Action failedActoin){
		
		if(antiDoubleBuy){
			return;
		}
		antiDoubleBuy = true;
		
		var purchaseProductDictionary = new Dictionary<int, string>();
		purchaseProductDictionary[100] = buyableItemList_Android[0];
		purchaseProductDictionary[300] = buyableItemList_Android[1];
		purchaseProductDictionary[500] = buyableItemList_Android[2];
		purchaseProductDictionary[1100] = buyableItemList_Android[3];
		purchaseProductDictionary[2000] = buyableItemList_Android[4];
		purchaseProductDictionary[5400] = buyableItemList_Android[5];
		purchaseProductDictionary[10000] = buyableItemList_Android[6];
	
		// Replacing the shared consume callback stops a credit set up earlier by
		// RetryConsumeAndPointUp from firing on later consume events.
		GoogleIABEventListener.consumePurchaseSucceededEventCallBack = ()=>{
			//アプリ内で改めてconsumeを行うのでAndroidの消費はしない
		};
	    
		IAP.purchaseConsumableProduct(purchaseProductDictionary[buyCount], (bool didSucceed, string error) =>{
			if(didSucceed){
				UpStone(buyCount,successAction,failedActoin,"normal");
			}else{
				failedActoin();
			}
			//購入失敗も購入成功も、購入作業の終わり
			//両方のイベントの最後の最後にフラグをfalseにしてbuystoneメソッド再び黒能が使うようにする
			antiDoubleBuy = false;
		});
	}
	
	/// <summary>
	/// extraString is sent to the server along with the credit. On failure the amount is appended
	/// to a comma list, so an empty list becomes "500" and then "500,1100", which RetryPointUp
	/// replays.
	/// </summary>
	public static void UpStone(int upPoint,Action successAction,Action failedActoin,string extraString){
		//ポイントアップ処理
		PointServerUtils.PointUpResult _result = pointUtils.ServerPointUp(upPoint,appUUID,extraString);
		switch(_result){
		case PointServerUtils.PointUpResult.Succeeded:
			
			//所持初回時のみ、入浴シーンのFAVステータス取得ボーナスを付与する
			//ここ以外では付与しないのは、ポイント追加が失敗する可能性をここで排除するため
			if(upPoint == 5400 && !UserData.RaidBossBonus["BathMinami"]){
				UserData.RaidBossBonus["BathMinami"] = true;
				ShopScene.BuyStoneScript.campaignPopup5400 = true;
			}else if(upPoint == 10000 && !UserData.RaidBossBonus["BathCharlotte"]){
				UserData.RaidBossBonus["BathCharlotte"] = true;
				ShopScene.BuyStoneScript.campaignPopup10000 = true;
			}
			
			LoadFromServer(successAction,failedActoin);
			break;
		default:
			string upErrors = PlayerPrefs.GetString("GentlemanStone_PointUpError",string.Empty);
			upErrors = upErrors + (upErrors != string.Empty ? "," : string.Empty) + upPoint;
			PlayerPrefs.SetString("GentlemanStone_PointUpError",upErrors);
			
			failedActoin();
			break;
		}
	}
	
	/// <summary>
	/// Compares against the balance cached by the last LoadFromServer, not a live server value.
	/// </summary>
	public static bool IsBuyable(int price){
		return stoneCount_private >= price;
	}
	
	public static void UseStone(int useCount,string tag,Action successAction,Action failedActoin){
		
		System.Random rnd = new System.Random();
		// A timestamp to ten-thousandths of a second plus a random fraction gives each spend its
		// own id, which is sent with the tag. The cached balance is not refreshed here.
		string uuid = System.DateTime.Now.ToString("yyyyMMddHHmmss.ffff") + "_" + rnd.NextDouble();
		
		bool result = pointUtils.ServerPointUse(appUUID,useCount,new string[]{tag,uuid});
		
		if(result){
			successAction();
		}else{
			failedActoin();
		}

	}
	
	
	
	
	/// <summary>
	/// Consumes each purchased Android item the store reports and credits its amount once
	/// consumption succeeds. It also replays queued credits without waiting for the product data.
	/// </summary>
	public static void RetryConsumeAndPointUp(Action successAction){
		
		IAP.ClearPurchaseCompletionAction();
		IAP.requestProductData( buyableItemList_iOS, buyableItemList_Android, (productList)=>{
			
			List<GooglePurchase> purchases = IAP.androidPurchasedItems;
			
			foreach(GooglePurchase purchase in purchases){
				int upPoint;
				try{
					// For example, "stone_1100" becomes 1100; ids that do not parse are skipped.
					upPoint = int.Parse(purchase.productId.Replace("stone_",string.Empty));
				}catch(FormatException){
					continue;
				}
								
				// Per-iteration copies are captured. The callback is one static field, so each
				// iteration replaces the one set before it.
				int upPoint_copy = upPoint;
				string productId_copy = purchase.productId;
				
				GoogleIABEventListener.consumePurchaseSucceededEventCallBack = ()=>{
					UpStone(upPoint_copy,successAction,()=>{},"retryConsume_" + productId_copy);
				};
				
				GoogleIAB.consumeProduct(purchase.productId);
			}
		});

		RetryPointUp(successAction);
	}
	
	static private void RetryPointUp(Action successAction){
		string errorCountString = PlayerPrefs.GetString("GentlemanStone_PointUpError",string.Empty);
		if(errorCountString == string.Empty){
			return;
		}
		
		// The queue is emptied before replaying, so amounts that fail again are re-queued by
		// UpStone instead of being kept twice.
		PlayerPrefs.SetString("GentlemanStone_PointUpError",string.Empty);
		string[] _s = errorCountString.Split(',');
		string[] s = _s;
		
		if(s.Length == 0){
			return;
		}
		
		for(int i=0;i<s.Length;i++){
			int upPoint = 0;
			try{
				upPoint = int.Parse(s[i]);
			}catch(FormatException){
				continue;
			}
			
			Action _sucessAction = ()=>{
				successAction();
			};
			
			// Failures are ignored here, and successAction can run once per replayed amount.
			UpStone(upPoint,_sucessAction,()=>{},"retryPointUp");
		}
	}
}
