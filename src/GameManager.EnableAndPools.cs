/*
 * Sets up the level's game manager each time it is enabled, and hands out reusable effect,
 * projectile and pickup objects from pools. OnEnable caches the audio sources and starts a data
 * reset when the stored marker key is missing. It then reads sound settings, help flags, heal
 * values, skill respawn times, item counts, knight availability and currency from ES2 storage into
 * fields of the partial class. Every GetPooledObject method follows one pattern: return the first
 * inactive item; otherwise clone a template if that pool may grow; otherwise recycle the next item
 * in round-robin order. The pool lists, grow flags and round-robin indices are fields shared with
 * the rest of the class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Writes the ratio to the "_timeScale" key and reads it straight back, so Time.timeScale is
    /// set from storage and the value also persists under that key for later loads.
    /// </summary>
    public void setTimeScale(float ratio) {
        ES2.Save(ratio, "_timeScale");
        Time.timeScale = ES2.Load<float>("_timeScale");
    }

	/// <summary>
	/// Runs on every enable, not only the first. The order matters: the audio sources must be
	/// cached, and on a first run the defaults written, before initSoundState reads the sound keys.
	/// </summary>
	void OnEnable() {
		// Cache audio
		audio = GetComponent<AudioSource> ();
		// The music source lives on the separate BGM object, while effect sounds use this object's
		// own AudioSource cached just above; initSoundState mutes each of them independently.
		audioBGM = BGM.GetComponent<AudioSource> ();

        // Caps rendering at 30 frames per second, and this is reapplied on every enable.
        Application.targetFrameRate = 30;

        // StartCoroutine runs resetDataCoroutine at once up to its first yield, so resetData() is
        // called once before initSoundState. Only if that first call returns true is the reset
        // finished before the sound keys are read; otherwise it keeps polling on later frames.
        if (!ES2.Exists("_isExistedData")) {
            StartCoroutine(resetDataCoroutine());
        }

        // Needs audio and audioBGM, which are cached at the top of this method.
        initSoundState();

        // The map reader likewise runs only up to its first yield before StartCoroutine returns,
        // so the calls below can run before it has finished.
        StartCoroutine(readMapData());
        // Help popups are decided before the tiles and abilities are replaced; each popup marks
        // its key as shown, so it appears once per stored data.
        showHelpWindow();
        replaceTileSpritesByContinental();

        resetAbilityByContinental();

        // Revert timeScale
        setTimeScale(1f);

        // The six magic-skill respawn times are reloaded on each enable, so changes saved while
        // the object was disabled are picked up.
        readKnightsMagicSkillRespawnTimeStats();

        readItemsCount();

        // Sets the isKnight flags from the scene name's numeric part; see readGetPlayerCount for
        // the ranges.
        readGetPlayerCount();

        // Heal1 initial value.

        if (isContinental1) {
            // The first true continental flag picks the key, with continents 4 and 5 sharing
            // "_HealValue4"; if no flag is true, heal1ItemValue keeps its earlier value.
            heal1ItemValue = ES2.Load<float>("_HealValue1");
        } else if (isContinental2) {
            heal1ItemValue = ES2.Load<float>("_HealValue2");
        } else if (isContinental3) {
            heal1ItemValue = ES2.Load<float>("_HealValue3");
        } else if (isContinental4 || isContinental5) {
            heal1ItemValue = ES2.Load<float>("_HealValue4");
        }

        // The HUD texts show the stored coin and gem totals as plain integers.
        goldText.text = ES2.Load<int>("_currentCoin").ToString();
        gemText.text = ES2.Load<int>("_currentGem").ToString();

        // oriGold and oriGem keep the totals as they were at enable time, reloaded from the same
        // keys as the texts above.
        oriGold = ES2.Load<int>("_currentCoin");
        oriGem = ES2.Load<int>("_currentGem");
    }

    #region moster meteor pool

    /// <summary>
    /// Returns a meteor effect. For example, with four items all active, growth off and
    /// MonsterMeteorObjSort at 3, the index becomes 4, wraps to 0, and item 0 is deactivated and
    /// returned. With growth off the list needs at least one item, because index 0 is read even
    /// when the list is empty.
    /// </summary>
    public ParticleSystem GetPooledObjectMonsterMeteor() {
        for (int i = 0; i < MonsterMeteorPooledObjects.Count; i++) {
            // activeInHierarchy is also false when a parent is inactive, so such an item counts as
            // free even if its own active flag is set.
            if (!MonsterMeteorPooledObjects[i].gameObject.activeInHierarchy)
                return MonsterMeteorPooledObjects[i];
        }

        // A grown pool never shrinks: each clone is added to the list for good. The clone is
        // returned without SetActive(false), so it keeps whatever active state the template has.
        if (willGrowMonsterMeteor) {
            ParticleSystem go = Instantiate(monsterMeteorFX);
            MonsterMeteorPooledObjects.Add(go);
            return go;
        } else {
            // The index starts from its last value, so recycling cycles through the items in list
            // order whatever their age. The wrap check uses >=, so an index left past a list end
            // still comes back to 0.
            MonsterMeteorObjSort++;
            if (MonsterMeteorObjSort >= MonsterMeteorPooledObjects.Count)
                MonsterMeteorObjSort = 0;
            // The recycled item is switched off before it is returned, leaving it in the same
            // inactive state as an item found by the scan.
            MonsterMeteorPooledObjects[MonsterMeteorObjSort].gameObject.SetActive(false);
            return MonsterMeteorPooledObjects[MonsterMeteorObjSort];
        }
    }

    #endregion


    #region fireball monster pool

    /// <summary>
    /// Same scan, grow or recycle order as the meteor pool, over the fireball effect list with its
    /// own grow flag and index.
    /// </summary>
    public ParticleSystem GetPooledObjectFireBallMonster() {
        for (int i = 0; i < FireBallMonsterPooledObjects.Count; i++) {
            if (!FireBallMonsterPooledObjects[i].gameObject.activeInHierarchy)
                return FireBallMonsterPooledObjects[i];
        }

        if (willGrowFireBallMonster) {
            ParticleSystem go = Instantiate(fireBallMonsterFX);
            FireBallMonsterPooledObjects.Add(go);
            return go;
        } else {
            FireBallMonsterObjSort++;
            if (FireBallMonsterObjSort >= FireBallMonsterPooledObjects.Count)
                FireBallMonsterObjSort = 0;
            FireBallMonsterPooledObjects[FireBallMonsterObjSort].gameObject.SetActive(false);
            return FireBallMonsterPooledObjects[FireBallMonsterObjSort];
        }
    }

    #endregion


    #region orge fist pool

    /// <summary>
    /// The three fist pools and the two gold-fist pools each keep their own list, template, grow
    /// flag and index, so exhausting one never takes items from another.
    /// </summary>
    public GameObject GetPooledObjectOrgeFist1() {
        for (int i = 0; i < OrgeFist1PooledObjects.Count; i++) {
            // The .gameObject of a GameObject is the object itself, so this is the same
            // activeInHierarchy test used by the particle pools.
            if (!OrgeFist1PooledObjects [i].gameObject.activeInHierarchy) {
                return OrgeFist1PooledObjects[i];
            }
        }
        
        if (willGrowOrgeFist1) {
            GameObject go = Instantiate(orgeFist1GameObject);
            OrgeFist1PooledObjects.Add(go);
            return go;
        } else {
            OrgeFist1ObjSort++;
            if (OrgeFist1ObjSort >= OrgeFist1PooledObjects.Count)
                OrgeFist1ObjSort = 0;
            OrgeFist1PooledObjects[OrgeFist1ObjSort].gameObject.SetActive(false);
            return OrgeFist1PooledObjects[OrgeFist1ObjSort];
        }
    }
    
    public GameObject GetPooledObjectOrgeFist2() {
        for (int i = 0; i < OrgeFist2PooledObjects.Count; i++) {
            if (!OrgeFist2PooledObjects [i].gameObject.activeInHierarchy) {
                return OrgeFist2PooledObjects[i];
            }
        }
        
        if (willGrowOrgeFist2) {
            GameObject go = Instantiate(orgeFist2GameObject);
            OrgeFist2PooledObjects.Add(go);
            return go;
        } else {
            OrgeFist2ObjSort++;
            if (OrgeFist2ObjSort >= OrgeFist2PooledObjects.Count)
                OrgeFist2ObjSort = 0;
            OrgeFist2PooledObjects[OrgeFist2ObjSort].gameObject.SetActive(false);
            return OrgeFist2PooledObjects[OrgeFist2ObjSort];
        }
    }
    
    public GameObject GetPooledObjectOrgeFist3() {
        for (int i = 0; i < OrgeFist3PooledObjects.Count; i++) {
            if (!OrgeFist3PooledObjects [i].gameObject.activeInHierarchy) {
                return OrgeFist3PooledObjects[i];
            }
        }
        
        if (willGrowOrgeFist3) {
            GameObject go = Instantiate(orgeFist3GameObject);
            OrgeFist3PooledObjects.Add(go);
            return go;
        } else {
            OrgeFist3ObjSort++;
            if (OrgeFist3ObjSort >= OrgeFist3PooledObjects.Count)
                OrgeFist3ObjSort = 0;
            OrgeFist3PooledObjects[OrgeFist3ObjSort].gameObject.SetActive(false);
            return OrgeFist3PooledObjects[OrgeFist3ObjSort];
        }
    }

    /// <summary>
    /// Gold-fist variant of the pattern; with growth off and every item busy, the item at the next
    /// index is cut short and handed out again.
    /// </summary>
    public GameObject GetPooledObjectOrgeGoldFist1() {
        for (int i = 0; i < OrgeGoldFist1PooledObjects.Count; i++) {
            if (!OrgeGoldFist1PooledObjects [i].gameObject.activeInHierarchy) {
                return OrgeGoldFist1PooledObjects[i];
            }
        }
        
        if (willGrowOrgeGoldFist1) {
            GameObject go = Instantiate(orgeGoldFist1GameObject);
            OrgeGoldFist1PooledObjects.Add(go);
            return go;
        } else {
            OrgeGoldFist1ObjSort++;
            if (OrgeGoldFist1ObjSort >= OrgeGoldFist1PooledObjects.Count)
                OrgeGoldFist1ObjSort = 0;
            OrgeGoldFist1PooledObjects[OrgeGoldFist1ObjSort].gameObject.SetActive(false);
            return OrgeGoldFist1PooledObjects[OrgeGoldFist1ObjSort];
        }
    }
    
    public GameObject GetPooledObjectOrgeGoldFist2() {
        for (int i = 0; i < OrgeGoldFist2PooledObjects.Count; i++) {
            if (!OrgeGoldFist2PooledObjects [i].gameObject.activeInHierarchy) {
                return OrgeGoldFist2PooledObjects[i];
            }
        }
        
        if (willGrowOrgeGoldFist2) {
            GameObject go = Instantiate(orgeGoldFist2GameObject);
            OrgeGoldFist2PooledObjects.Add(go);
            return go;
        } else {
            OrgeGoldFist2ObjSort++;
            if (OrgeGoldFist2ObjSort >= OrgeGoldFist2PooledObjects.Count)
                OrgeGoldFist2ObjSort = 0;
            OrgeGoldFist2PooledObjects[OrgeGoldFist2ObjSort].gameObject.SetActive(false);
            return OrgeGoldFist2PooledObjects[OrgeGoldFist2ObjSort];
        }
    }

    #endregion


    #region explosion pool burst

    /// <summary>
    /// Burst explosion effects; Instantiate on a ParticleSystem clones its whole GameObject and
    /// returns the clone's ParticleSystem component.
    /// </summary>
    public ParticleSystem GetPooledObjectExplosionBurst() {
        for (int i = 0; i < ExplosionBurstPooledObjects.Count; i++) {
            if (!ExplosionBurstPooledObjects[i].gameObject.activeInHierarchy)
                return ExplosionBurstPooledObjects[i];
        }
        
        if (willGrowExplosionBurst) {
            ParticleSystem go = Instantiate(explosionBurstFX);
            ExplosionBurstPooledObjects.Add(go);
            return go;
        } else {
            ExplosionBurstObjSort++;
            if (ExplosionBurstObjSort >= ExplosionBurstPooledObjects.Count)
                ExplosionBurstObjSort = 0;
            ExplosionBurstPooledObjects[ExplosionBurstObjSort].gameObject.SetActive(false);
            return ExplosionBurstPooledObjects[ExplosionBurstObjSort];
        }
    }

    #endregion


    #region explosion pool bullet

    /// <summary>
    /// Bullet explosion effects, kept apart from the burst pool, so each has its own size and
    /// recycle order.
    /// </summary>
    public ParticleSystem GetPooledObjectBulletExplosion() {
        for (int i = 0; i < BulletExplosionPooledObjects.Count; i++) {
            if (!BulletExplosionPooledObjects[i].gameObject.activeInHierarchy)
                return BulletExplosionPooledObjects[i];
        }
        
        if (willGrowBulletExplosion) {
            ParticleSystem go = Instantiate(bulletExplosionFX);
            BulletExplosionPooledObjects.Add(go);
            return go;
        } else {
            BulletExplosionObjSort++;
            if (BulletExplosionObjSort >= BulletExplosionPooledObjects.Count)
                BulletExplosionObjSort = 0;
            BulletExplosionPooledObjects[BulletExplosionObjSort].gameObject.SetActive(false);
            return BulletExplosionPooledObjects[BulletExplosionObjSort];
        }
    }

    #endregion


    #region bullet pool

    /// <summary>
    /// Bullets are plain GameObjects, so the caller gets the object itself rather than a particle
    /// component.
    /// </summary>
    public GameObject GetPooledObjectBulletGameObject() {
        for (int i = 0; i < BulletGameObjectPooledObjects.Count; i++) {
            if (!BulletGameObjectPooledObjects[i].gameObject.activeInHierarchy) {
                return BulletGameObjectPooledObjects[i];
            }
        }

        if (willGrowBulletGameObject) {
            GameObject go = Instantiate(bulletGameObject);
            BulletGameObjectPooledObjects.Add(go);
            return go;
        } else {
            BulletGameObjectObjSort++;
            if (BulletGameObjectObjSort >= BulletGameObjectPooledObjects.Count)
                BulletGameObjectObjSort = 0;
            BulletGameObjectPooledObjects[BulletGameObjectObjSort].gameObject.SetActive(false);
            return BulletGameObjectPooledObjects[BulletGameObjectObjSort];
        }
    }
    
    #endregion


    #region arrow pool

    /// <summary>
    /// Arrow pool; with growth on, a burst of shots while every arrow is in flight adds one clone
    /// per request.
    /// </summary>
    public GameObject GetPooledObjectArrowGameObject() {
        for (int i = 0; i < ArrowGameObjectPooledObjects.Count; i++) {
            if (!ArrowGameObjectPooledObjects[i].gameObject.activeInHierarchy) {
                return ArrowGameObjectPooledObjects[i];
            }
        }

        if (willGrowArrowGameObject) {
            GameObject go = Instantiate(arrowGameObject);
            ArrowGameObjectPooledObjects.Add(go);
            return go;
        } else {
            ArrowGameObjectObjSort++;
            if (ArrowGameObjectObjSort >= ArrowGameObjectPooledObjects.Count)
                ArrowGameObjectObjSort = 0;
            ArrowGameObjectPooledObjects[ArrowGameObjectObjSort].gameObject.SetActive(false);
            return ArrowGameObjectPooledObjects[ArrowGameObjectObjSort];
        }
    }

    #endregion


    #region coin pool
    
    /// <summary>
    /// Coin pickups; with growth off, recycling a coin switches off one that may still be on screen
    /// so it can be reused.
    /// </summary>
    public GameObject GetPooledObjectCoinGameObject() {
        for (int i = 0; i < CoinGameObjectPooledObjects.Count; i++) {
            if (!CoinGameObjectPooledObjects[i].gameObject.activeInHierarchy) {
                return CoinGameObjectPooledObjects[i];
            }
        }
        
        if (willGrowCoinGameObject) {
            GameObject go = Instantiate(coinGameObject);
            CoinGameObjectPooledObjects.Add(go);
            return go;
        } else {
            CoinGameObjectObjSort++;
            if (CoinGameObjectObjSort >= CoinGameObjectPooledObjects.Count)
                CoinGameObjectObjSort = 0;
            CoinGameObjectPooledObjects[CoinGameObjectObjSort].gameObject.SetActive(false);
            return CoinGameObjectPooledObjects[CoinGameObjectObjSort];
        }
    }
    
    #endregion


    #region gem pool
    
    /// <summary>
    /// Gem pickups follow the coin pool exactly, with their own list, template and index.
    /// </summary>
    public GameObject GetPooledObjectGemGameObject() {
        for (int i = 0; i < GemGameObjectPooledObjects.Count; i++) {
            
            if (!GemGameObjectPooledObjects[i].gameObject.activeInHierarchy) {
                return GemGameObjectPooledObjects[i];
            }
        }
        
        if (willGrowGemGameObject) {
            GameObject go = Instantiate(gemGameObject);
            GemGameObjectPooledObjects.Add(go);
            return go;
        } else {
            GemGameObjectObjSort++;
            if (GemGameObjectObjSort >= GemGameObjectPooledObjects.Count)
                GemGameObjectObjSort = 0;
            GemGameObjectPooledObjects[GemGameObjectObjSort].gameObject.SetActive(false);
            return GemGameObjectPooledObjects[GemGameObjectObjSort];
        }
    }
    
    #endregion



    #region ice pool knight3 skill 1

    /// <summary>
    /// Ice ball effects for the knight's ice skill; separate from the monster ice ball pool even
    /// though both are ParticleSystems.
    /// </summary>
    public ParticleSystem GetPooledObjectIceBall() {
        for (int i = 0; i < IceBallPooledObjects.Count; i++) {
            if (!IceBallPooledObjects[i].gameObject.activeInHierarchy) {
                return IceBallPooledObjects[i];
            }
        }
        
        if (willGrowIceBall) {
            ParticleSystem go = Instantiate(iceBallFX);
            IceBallPooledObjects.Add(go);
            return go;
        } else {
            IceBallObjSort++;
            if (IceBallObjSort >= IceBallPooledObjects.Count)
                IceBallObjSort = 0;
            IceBallPooledObjects[IceBallObjSort].gameObject.SetActive(false);
            return IceBallPooledObjects[IceBallObjSort];
        }
    }

    #endregion


    #region ice monster

    /// <summary>
    /// Monster ice balls use their own template, so their look and pool size stay separate from the
    /// player's ice balls.
    /// </summary>
    public ParticleSystem GetPooledObjectMonsterIceBall() {
        for (int i = 0; i < MonsterIceBallPooledObjects.Count; i++) {
            if (!MonsterIceBallPooledObjects[i].gameObject.activeInHierarchy) {
                return MonsterIceBallPooledObjects[i];
            }
        }
        
        if (willGrowMonsterIceBall) {
            ParticleSystem go = Instantiate(monsterIceBallFX);
            MonsterIceBallPooledObjects.Add(go);
            return go;
        } else {
            MonsterIceBallObjSort++;
            if (MonsterIceBallObjSort >= MonsterIceBallPooledObjects.Count)
                MonsterIceBallObjSort = 0;
            MonsterIceBallPooledObjects[MonsterIceBallObjSort].gameObject.SetActive(false);
            return MonsterIceBallPooledObjects[MonsterIceBallObjSort];
        }
    }

    #endregion


    
    #region ice hit pool knight3 skill 1
    
    /// <summary>
    /// Ice hit effects, a pool of its own from the ice ball list.
    /// </summary>
    public ParticleSystem GetPooledObjectIceHit() {
        for (int i = 0; i < IceHitPooledObjects.Count; i++) {
            if (!IceHitPooledObjects[i].gameObject.activeInHierarchy) {
                return IceHitPooledObjects[i];
            }
        }
        
        if (willGrowIceHit) {
            ParticleSystem go = Instantiate(iceHitFX);
            IceHitPooledObjects.Add(go);
            return go;
        } else {
            IceHitObjSort++;
            if (IceHitObjSort >= IceHitPooledObjects.Count)
                IceHitObjSort = 0;
            IceHitPooledObjects[IceHitObjSort].gameObject.SetActive(false);
            return IceHitPooledObjects[IceHitObjSort];
        }
    }
    
    #endregion


    #region ice storm pool knight3 skill 1
    
    /// <summary>
    /// Ice storm effects; same first-free, grow, then round-robin order.
    /// </summary>
    public ParticleSystem GetPooledObjectIceStorm() {
        for (int i = 0; i < IceStormPooledObjects.Count; i++) {
            if (!IceStormPooledObjects[i].gameObject.activeInHierarchy) {
                return IceStormPooledObjects[i];
            }
        }
        
        if (willGrowIceStorm) {
            ParticleSystem go = Instantiate(iceStormFX);
            IceStormPooledObjects.Add(go);
            return go;
        } else {
            IceStormObjSort++;
            if (IceStormObjSort >= IceStormPooledObjects.Count)
                IceStormObjSort = 0;
            IceStormPooledObjects[IceStormObjSort].gameObject.SetActive(false);
            return IceStormPooledObjects[IceStormObjSort];
        }
    }
    
    #endregion


    #region ice stone pool knight3 skill 1
    
    /// <summary>
    /// Ice stones are GameObjects, unlike the other ice pools, which return ParticleSystems.
    /// </summary>
    public GameObject GetPooledObjectIceStone() {
        for (int i = 0; i < IceStonePooledObjects.Count; i++) {
            if (!IceStonePooledObjects[i].gameObject.activeInHierarchy) {
                return IceStonePooledObjects[i];
            }
        }
        
        if (willGrowIceStone) {
            GameObject go = Instantiate(iceStone);
            IceStonePooledObjects.Add(go);
            return go;
        } else {
            IceStoneObjSort++;
            if (IceStoneObjSort >= IceStonePooledObjects.Count)
                IceStoneObjSort = 0;
            IceStonePooledObjects[IceStoneObjSort].gameObject.SetActive(false);
            return IceStonePooledObjects[IceStoneObjSort];
        }
    }
    
    #endregion


    #region spawn pool

    /// <summary>
    /// Spawn effects; the template field here is SpawnFX, and the list is SpawnFXPooledObjects.
    /// </summary>
    public ParticleSystem GetPooledObjectSpawnFX() {
        for (int i = 0; i < SpawnFXPooledObjects.Count; i++) {
            if (!SpawnFXPooledObjects[i].gameObject.activeInHierarchy)
                return SpawnFXPooledObjects[i];
        }
        
        if (willGrowSpawnFX) {
            ParticleSystem go = Instantiate(SpawnFX);
            SpawnFXPooledObjects.Add(go);
            return go;
        } else {
            SpawnFXObjSort++;
            if (SpawnFXObjSort >= SpawnFXPooledObjects.Count)
                SpawnFXObjSort = 0;
            SpawnFXPooledObjects[SpawnFXObjSort].gameObject.SetActive(false);
            return SpawnFXPooledObjects[SpawnFXObjSort];
        }
    }

    #endregion


    #region stun pool

    /// <summary>
    /// Stun effects; the grow flag is willGrowStun, and the list and index are named StunFX.
    /// </summary>
    public ParticleSystem GetPooledObjectStun() {
        for (int i = 0; i < StunFXPooledObjects.Count; i++) {
            if (!StunFXPooledObjects[i].gameObject.activeInHierarchy)
                return StunFXPooledObjects[i];
        }
        
        if (willGrowStun) {
            ParticleSystem go = Instantiate(stunFX);
            StunFXPooledObjects.Add(go);
            return go;
        } else {
            StunFXObjSort++;
            if (StunFXObjSort >= StunFXPooledObjects.Count)
                StunFXObjSort = 0;
            StunFXPooledObjects[StunFXObjSort].gameObject.SetActive(false);
            return StunFXPooledObjects[StunFXObjSort];
        }
    }

    #endregion


    /// <summary>
    /// Loads two magic-skill respawn times for each of the three players, one key per skill, into
    /// the spawnTime fields.
    /// </summary>
    private void readKnightsMagicSkillRespawnTimeStats() {
        spawnTimePlayer1Magic1 = ES2.Load<float> ("_mSpawnTimePlayer1Magic1");
        spawnTimePlayer1Magic2 = ES2.Load<float> ("_mSpawnTimePlayer1Magic2");
        
        spawnTimePlayer2Magic1 = ES2.Load<float> ("_mSpawnTimePlayer2Magic1");
        spawnTimePlayer2Magic2 = ES2.Load<float> ("_mSpawnTimePlayer2Magic2");
        
        spawnTimePlayer3Magic1 = ES2.Load<float> ("_mSpawnTimePlayer3Magic1");
        spawnTimePlayer3Magic2 = ES2.Load<float> ("_mSpawnTimePlayer3Magic2");
    }

    /// <summary>
    /// Picks the heal item value by continent: the first true flag in order 1, 2, 3, then 4 or 5
    /// chooses the key. No true flag leaves heal1ItemValue unchanged.
    /// </summary>
    private void resetAbilityByContinental() {
        if(isContinental1) {
            heal1ItemValue = ES2.Load<float>("_HealValue1");
        } else if(isContinental2) {
            heal1ItemValue = ES2.Load<float>("_HealValue2");
        } else if(isContinental3) {
            heal1ItemValue = ES2.Load<float>("_HealValue3");
        } else if(isContinental4||isContinental5) {
            heal1ItemValue = ES2.Load<float>("_HealValue4");
        }
    }

    /// <summary>
    /// Copies each item's stored count into its field: the traps and bombs, frost time, two heal
    /// tiers, and the power-up, fever and defense items.
    /// </summary>
    private void readItemsCount() {
        countTrap = ES2.Load<int> ("_itemTrap");
        countBomb = ES2.Load<int> ("_itemBomb");
        countTnt = ES2.Load<int> ("_itemTnt");
        countStone = ES2.Load<int> ("_itemStone");
        
        countFrostTime = ES2.Load<int> ("_itemFrostTime");

        countHeal1 = ES2.Load<int> ("_itemHeal1");
        countHeal2 = ES2.Load<int> ("_itemHeal2");
        
        countPowerUp = ES2.Load<int> ("_itemPowerUp");
        countFever = ES2.Load<int> ("_itemFever");
        countDefense = ES2.Load<int> ("_itemDefense");
    }

    /// <summary>
    /// Decides which knights are available from the scene name. For example, a name whose second
    /// underscore-separated part is "12" gives knights 1 and 2 only.
    /// </summary>
    private void readGetPlayerCount() {
        // The name must contain an underscore followed by an integer part. Without an underscore,
        // sceneChecker[1] throws IndexOutOfRangeException, and a part that is not an integer makes
        // int.Parse throw FormatException. Only the part after the first underscore is read, so
        // "X_3_Y" gives 3.
        string[] sceneChecker = Application.loadedLevelName.Split('_');
        int levelIndexChecker = int.Parse(sceneChecker[1]);
        
        // Levels 0–7 enable only knight 1, levels 8–14 enable knights 1 and 2, and levels 15–28
        // enable all three.
        switch(levelIndexChecker) {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                // 1-1
                isKnight1 = true; isKnight2 = false; isKnight3 = false;
                break;
                
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                // 1-2
                isKnight1 = true; isKnight2 = true; isKnight3= false;
                break;
                
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
                // 1-3
                isKnight1 = true; isKnight2 = true; isKnight3= true;
                break;
                
            // A level outside 0–28, negative ones included, leaves all three flags as they were.
            default:
                break;
        }
       
    }

    /// <summary>
    /// Each help topic is shown when its level flag is set and its stored key is still 0, and the
    /// key is then set to 1 so it is not shown again. Several topics can fire in one call, and they
    /// run in the listed order against the same GuiHelp component.
    /// </summary>
    private void showHelpWindow() {
        if(isHelpTurn && ES2.Load<int>("_helpTurn")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("turn");
            ES2.Save(1,"_helpTurn");
        }
        if(isHelpSpring && ES2.Load<int>("_helpSpring")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("spring");
            ES2.Save(1,"_helpSpring");
        }
        if(isHelpTrain && ES2.Load<int>("_helpTrain")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("train");
            ES2.Save(1,"_helpTrain");
        }
        if(isHelpElevator && ES2.Load<int>("_helpElevator")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("elevator");
            ES2.Save(1,"_helpElevator");
        }
        if(isHelpPortal && ES2.Load<int>("_helpPortal")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("portal");
            ES2.Save(1,"_helpPortal");
        }
        if(isHelpSpike && ES2.Load<int>("_helpSpike")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("spike");
            ES2.Save(1,"_helpSpike");
        }
        if(isHelpSmallMon && ES2.Load<int>("_helpSmallMon")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("smallmon");
            ES2.Save(1,"_helpSmallMon");
        }
        if(isHelpMagicMon && ES2.Load<int>("_helpMagicMon")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("magicmon");
            ES2.Save(1,"_helpMagicMon");
        }
        if(isHelpShooterMon && ES2.Load<int>("_helpShooterMon")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("shootermon");
            ES2.Save(1,"_helpShooterMon");
        }
        if(isHelpWeakPoison && ES2.Load<int>("_helpWeakPoison")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("weakpoison");
            ES2.Save(1,"_helpWeakPoison");
        }
        if(isHelpStrongPoison && ES2.Load<int>("_helpStrongPoison")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("strongpoison");
            ES2.Save(1,"_helpStrongPoison");
        }
        if(isHelpBossSkill && ES2.Load<int>("_helpBossSkill")==0) {
            guiHelp.SetActive(true);
            guiHelp.GetComponent<GuiHelp>().showHelp("bossskill");
            ES2.Save(1,"_helpBossSkill");
        }
    }

    /// <summary>
    /// A stored value of 0 means muted, and any other value means on. The flags become -1 or 1, and
    /// the pause menu's text_x marker on each button is shown when muted.
    /// </summary>
    private void initSoundState() {
        if (ES2.Load<int>("_musicSnd") == 0) {
            musicSoundFlag = -1;
            audioBGM.mute = true;
            
            // Depends on guiPause having a child "btn_musicSound" with a child "text_x"; FindChild
            // returns null when a name is missing, and the .gameObject access then throws.
            guiPause.transform.FindChild("btn_musicSound").gameObject.transform.FindChild("text_x").gameObject.SetActive(true);
            
            // The boss music object is optional: it is looked up by name and muted only if it
            // exists in the scene.
            if(GameObject.Find("BGMboss")!=null)GameObject.Find("BGMboss").GetComponent<AudioSource>().mute = true;
            
        } else {
            musicSoundFlag = 1;
            audioBGM.mute = false;
            guiPause.transform.FindChild("btn_musicSound").gameObject.transform.FindChild("text_x").gameObject.SetActive(false);
            
            if(GameObject.Find("BGMboss")!=null)GameObject.Find("BGMboss").GetComponent<AudioSource>().mute = false;
        }
        
        // mute sounds
        if (ES2.Load<int>("_effectSnd") == 0) {
            // Effect sounds are muted separately from music: the flag is set, this object's
            // AudioSource is muted and the effect button's marker is shown.
            effectSoundFlag = -1;
            audio.mute = true;
            
            guiPause.transform.FindChild("btn_effectSound").gameObject.transform.FindChild("text_x").gameObject.SetActive(true);
            
            // The breathing sound is found by tag rather than name and is skipped when no object
            // carries the tag.
            if(GameObject.FindGameObjectWithTag("breathSndObj")!=null)GameObject.FindGameObjectWithTag("breathSndObj").GetComponent<AudioSource>().mute = true;
            
        } else {
            effectSoundFlag = 1;
            audio.mute = false;
            guiPause.transform.FindChild("btn_effectSound").gameObject.transform.FindChild("text_x").gameObject.SetActive(false);
            
            if(GameObject.FindGameObjectWithTag("breathSndObj")!=null)GameObject.FindGameObjectWithTag("breathSndObj").GetComponent<AudioSource>().mute = false;
        }
    }
    
    /// <summary>
    /// Calls ResetData.resetData() once per frame until it returns true; the GetComponent lookup is
    /// repeated on each try.
    /// </summary>
    IEnumerator resetDataCoroutine() {
        while(!this.GetComponent<ResetData>().resetData()) {
            yield return null;
        }
        // After the reset succeeds, waits one more frame before the coroutine ends.
        yield return 0;
    }
}
