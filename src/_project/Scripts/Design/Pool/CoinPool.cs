/*
 * Pools CoinObstacle instances. Init prewarms inactive coins; SpawnCoin reuses the last inactive
 * coin or instantiates a new one, and DespwawnCoin returns coins to the inactive list or destroys
 * them once the list reaches maxPoolCapacity. OnEatCoin is the collection hook coins call after
 * their flight: it scores trick shots for gold coins, notifies the character and then despawns the
 * coin.
 */
using UnityEngine;
using System.Collections.Generic;
using Pine.Modules;
using DG.Tweening;

public class CoinPool : MonoBehaviour {
    public static CoinPool _this;

	public int prewarmNum;
	/// <summary>
	/// A value of 0 or below means the inactive list has no limit.
	/// </summary>
	public int maxPoolCapacity = -1;

	public CoinObstacle _coinModel;

	public List<CoinObstacle> CoinListActive;
	public List<CoinObstacle> CoinListInActive;

    private bool _startCoinmagnet;

    void Awake() {
        _this = this;
        CoinListActive = new List<CoinObstacle>(256);
        CoinListInActive = new List<CoinObstacle>(256);

        // Prewarming beyond the capacity would only fill the list to its limit, so prewarmNum is
        // clamped to it.
        if (maxPoolCapacity > 0 && prewarmNum > maxPoolCapacity)
        {
            prewarmNum = maxPoolCapacity;
        }
    }

	/// <summary>
	/// Adds prewarmNum more inactive coins on each call; it needs Awake to have created the lists
	/// first.
	/// </summary>
	public void Init() {
        _startCoinmagnet = false;
        for (int i = 0; i < prewarmNum; ++i) {
			CoinObstacle coin = Instantiate<CoinObstacle>(_coinModel, Vector3.zero, Quaternion.identity, transform);
			coin.gameObject.SetActive(false);
			coin.Init();
			CoinListInActive.Add(coin);
		}
	}

	public CoinObstacle SpawnCoin(Vector3 position, float radius, GroupCoinObstacle fromGroupCoin, int segmentIndex, bool isEnableTrickShotGold) {
		CoinObstacle coin = null;
		// Takes the last inactive coin; a null or destroyed last entry makes it fall through and
		// create a new coin.
		if(CoinListInActive.Count > 0 && CoinListInActive[CoinListInActive.Count-1] != null) {
			coin = CoinListInActive[CoinListInActive.Count-1];
            CoinListInActive.Remove(coin);
            CoinListActive.Add(coin);
            coin.gameObject.SetActive(true);
            coin.Config(position, radius, fromGroupCoin, segmentIndex, isEnableTrickShotGold, CoinListActive.Count);
            return coin;
        }

        // A newly made coin goes straight into the active list and never passes through the
        // inactive one.
        coin = Instantiate<CoinObstacle>(_coinModel, Vector3.zero, Quaternion.identity, transform);
        coin.Init();
        coin.Config(position, radius, fromGroupCoin, segmentIndex, isEnableTrickShotGold, CoinListActive.Count);
        CoinListActive.Add(coin);
        return coin;
	}

    public void DespwawnCoin(CoinObstacle coinObstacle) {
        if (coinObstacle != null) {
            // Null and already pooled coins are ignored, so despawning twice is harmless.
            if (CoinListInActive.Contains(coinObstacle)) {
                return;
            }
			if(CoinListActive.Contains(coinObstacle)) {
				CoinListActive.Remove(coinObstacle);
			}

            // With capacity 50 and 50 inactive coins, the 51st returned coin is destroyed instead
            // of pooled.
            if (maxPoolCapacity > 0 && CoinListInActive.Count >= maxPoolCapacity) {
                Destroy(coinObstacle.gameObject);
                return;
            }

            coinObstacle.gameObject.SetActive(false);
            CoinListInActive.Add(coinObstacle);
        }
    }

	public void ResetPool() {
		int count = CoinListActive.Count;
		
		// Iterates backwards because each DespwawnCoin removes an entry from CoinListActive.
		for(int i = count - 1; i >= 0; --i) {
			DespwawnCoin(CoinListActive[i]);
		}
	}

	public void DespawnByIndex(int segmentIndex, bool t) {
		int count = CoinListActive.Count;

		for(int i = count - 1; i >= 0; --i) {
			if(CoinListActive[i]._currentIndexSegment == segmentIndex) {
				DespwawnCoin(CoinListActive[i]);
			}
		}
	}

    public void OnEatCoin(CoinObstacle coin)
    {
        // Only gold coins take part in the collect-the-whole-formation trick shot.
        if(coin.IsEnableTrickShotGold)
        {
            bool isUseCoinMagnus = MainCharacter._this._isUseCoinMagnet;
		   bool isCollectCompleteFormOfCoin = true;
		   int count = CoinListActive.Count;
		   // The formation counts as complete when no other active coin shares this coin's segment
		   // index.
		   for(int i = count - 1; i >= 0; --i) {
                if(CoinListActive[i] != coin && CoinListActive[i]._currentIndexSegment == coin._currentIndexSegment)
                {
                    isCollectCompleteFormOfCoin = false;
                    break;
                }
            }

            MainCharacter._this._coinAddMidas++;
            if (isUseCoinMagnus)
            {
                if(!_startCoinmagnet)
                {
                    _startCoinmagnet = true; 
                    // With the magnet, the first gold coin starts a 3 s scale tween of the pool to
                    // Vector3.one whose completion awards the trick shot; a following 5 s tween
                    // must finish before another can start, and completeness is not checked.
                    LeanTween.scale(this.gameObject, Vector3.one, 3f).setOnComplete(
                        ()=>
                        {
                            MainCharacter._this.CompleteTrickShot(MainCharacter.enumTypeTrickShot.CollectCompleteFormOfCoin);
                            LeanTween.scale(this.gameObject, Vector3.one, 5f).setOnComplete(
                                ()=>
                                {                                    
                                    _startCoinmagnet = false;
                                });                                    
                       });                    
                }                
            }
            else
            {
                if(isCollectCompleteFormOfCoin)
                {                    
                     MainCharacter._this.CompleteTrickShot(MainCharacter.enumTypeTrickShot.CollectCompleteFormOfCoin);                     
                }                                
            }            
        }
        CoinHitCharacter.Instace.AddHitCoin();
        
        MainCharacter._this.OnTriggerCoinObstacle(true);
        MainCharacter._this.AddCoin(coin.IsEnableTrickShotGold);        
        // The coin is despawned last so its flags and segment are read before it is pooled.
        DespwawnCoin(coin);
    }
}
