/*
 * Runs one combatant in a two-fighter duel, driving its Animator, hit detection, damage and the
 * mini-games that precede attacks. Collider contacts come in through OnColliderHit and call Hit,
 * which works out damage from the opponent's current animation state, difficulty, stats and
 * equipped specials, then lowers Life and picks a reaction or ends the game. The player's instance
 * also runs the enemy's behaviour in Update, choosing between attacks and paired filler
 * animations. Many actions only set Animator bools, and LateUpdate clears them again so that each
 * works as a short pulse. Hit permission is held on the attacker and is checked by the defender,
 * so CanHit must be switched around each attack.
 */
using UnityEngine;
using System.Collections;
using Xft;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(FighterHashIDs))]
public class Fighter : MonoBehaviour
{
	/// <summary>
	/// Upward offset added to the damage text bone's position when a damage number is spawned.
	/// </summary>
	private float damageTextHeight = 1.0f;

	/// <summary>
	/// Radius and height copied onto the capsule of the radar collider built in CreateHipCollider.
	/// </summary>
	public float capsuleColliderRadius = 100;
	public float capsuleColliderHeight = 450;

	private Transform _transform;
	private AvatarColliders _avatarColliders;
	private Animator _animator;
	private FighterHashIDs _hash;
	public XWeaponTrail _trailCache;
	public ShieldCreator _shieldCreator;

	/// <summary>
	/// Backing value for Life. ResetVars writes it directly, so no life-bar update goes out from
	/// there.
	/// </summary>
	private float life;

	/// <summary>
	/// Set to Time.time by Hit and the filler methods. LateUpdate compares them with the current
	/// time to decide which Animator bools it may clear.
	/// </summary>
	private float lastHitTime;
	private float lastFillerActionTime;
	private float lastFillerReactionTime;
	/// <summary>
	/// Index of the last combo or special animation chosen. The opponent reads it to pick a damage
	/// divisor.
	/// </summary>
	private int lastRandomAttack;

	public float BLEND_TIME = 0.1f;

	public Const.ToyFamily toyFamily;
	public Const.Champion champion;

	/// <summary>
	/// Per-type attack counts, sized by GlobalVars.NumAttackTypes in Awake and zeroed by ResetVars.
	/// </summary>
	private int[] numAttacks;

	/// <summary>
	/// Counts filler exchanges since the last reset. Outside SureLose difficulty, the enemy attacks
	/// only once this is above zero.
	/// </summary>
	private int numFillers;

	public float Life
	{
		get { return life; }
		// Pushes the new value to the HUD life bar, but only for the player's fighter.
		set
		{
			life = value;

			if (IsPlayer() && GlobalVars.Instance)
				GlobalVars.Instance.SetLifeBar(champion, life);
		}
	}

	public int LastRandomAttack { get { return lastRandomAttack; } }

	public Transform DamageTextBone { get { return damageTextBone; } }
	public Transform ProjectileTargetBone { get { return projectileTargetBone; } }

	public Vector2 keepDistSize;

	public bool isMenuFighter;

	public string shortDescKey;

	[SerializeField]
	private Transform damageTextBone;

	[SerializeField]
	private Transform projectileTargetBone;

	[SerializeField]
	private Object damageTextPrefab;

	public bool CanGrab { get { return bCanGrab; } }
	public bool IsGrabbed { get { return bIsGrabbed; } }

	/// <summary>
	/// Hit permission for this fighter's own attacks. The defender's Hit checks the attacker's flag
	/// and returns early when it is false.
	/// </summary>
	private bool CanHit 
	{ 
		get { return bCanHit; } 
		set { 
			bCanHit = value; 
		} 
	}
	
	private bool bCanGrab;
	private bool bIsGrabbed;
	private Transform grabTransform;

	private bool bCanHit;

	/// <summary>
	/// Static, so it is shared by every Fighter. The filler logic in Update can run at most once
	/// for each distinct Time.time value.
	/// </summary>
	static float lastFillerTime = 0;

	/// <summary>
	/// Spawns a floating "-damage" label, only while a game is running and not over.
	/// </summary>
	private void SpawnDamageText(int damage)
	{
		ObscuredBool bOnGame = GlobalVars.Instance && GlobalVars.Instance.OnGame();
		if (bOnGame && (Game.Instance) && !Game.Instance.IsGameOver)
		{
			GameObject damageText = Instantiate(damageTextPrefab) as GameObject;

			Vector3 newDamageTextPos = damageTextBone.position;
			newDamageTextPos.y += damageTextHeight;

			damageText.transform.position = newDamageTextPos;

			DamageText textScript = damageText.GetComponentInChildren<DamageText>();

			// The label is parented to the HUD panel and its scale is reset to one after
			// parenting. It keeps a reference to the bone so it can follow the fighter.
			damageText.transform.parent = HudListener.Instance.hudPanelGO.transform;
			damageText.transform.localScale = Vector3.one;

			textScript.bone = damageTextBone;

			textScript.SetText("-" + damage.ToString());
		}
	}

	public Object radarColliderPrefab;

	private GameObject hipColliderGO;

	/// <summary>
	/// Builds the radar collider once and attaches it to the projectile target bone. It hands this
	/// fighter to the collider's detection script so contacts can be routed back.
	/// </summary>
	private void CreateHipCollider()
	{
		// Does nothing if the collider already exists or no prefab is assigned.
		if (hipColliderGO == null && radarColliderPrefab)
		{
			hipColliderGO = Instantiate(radarColliderPrefab) as GameObject;

			hipColliderGO.GetComponent<FighterColliderDetection>().RegisterFighter(this);

			hipColliderGO.name = "RadarCollider_" + name;

			hipColliderGO.transform.parent = projectileTargetBone;
			hipColliderGO.transform.localScale = Vector3.one;
			hipColliderGO.transform.localPosition = Vector3.zero;

			hipColliderGO.tag = "RadarCollider";
			// Shares the fighter's layer and is tagged "RadarCollider".
			hipColliderGO.layer = gameObject.layer;
			
			CapsuleCollider hipColliderCapsuleCol = hipColliderGO.GetComponent<CapsuleCollider>();
			
			hipColliderCapsuleCol.radius = capsuleColliderRadius;
			hipColliderCapsuleCol.height = capsuleColliderHeight;
		}
	}

	/// <summary>
	/// Caches components and sets the Animator speed to 1.1 for this fighter. It also looks up a
	/// weapon trail in the children when none is assigned.
	/// </summary>
	void Awake()
    {
		_avatarColliders = GetComponent<AvatarColliders>();

		_animator = gameObject.GetComponent<Animator>();
		_hash = gameObject.GetComponent<FighterHashIDs>();

		_animator.speed = 1.1f;

		if (!_trailCache)
		{
			_trailCache = gameObject.GetComponentInChildren<XWeaponTrail>();

			if (_trailCache)
				_trailCache.Init(this.gameObject);
		}

		_transform = transform;

		_shieldCreator = GetComponent<ShieldCreator>();

		// Must be sized before ResetVars or IncrementAttackCounter touch the counters.
		numAttacks = new int[GlobalVars.NumAttackTypes];

		CreateHipCollider();
	}

	void ShowTrail()
	{
		if (_trailCache)
			_trailCache.Activate();
	}

	void HideTrail()
	{
		if (_trailCache)
			_trailCache.Deactivate();
	}

	void OnDisable()
	{
		HideTrail();
	}

	#region functional methods

	/// <summary>
	/// Without GlobalVars this compares directly with Game.Instance.Enemy. With GlobalVars it also
	/// requires OnGame() to be true.
	/// </summary>
	public bool IsEnemy()
	{
		if (!GlobalVars.Instance)
		{
			if (!Game.Instance)
				return false;

			return this == Game.Instance.Enemy;
		}
		
		return (GlobalVars.Instance.OnGame() && this == Game.Instance.Enemy);
	}
	
	public bool IsPlayer()
	{
		return this == Game.Instance.Player;
	}

	/// <summary>
	/// Prepares the fighter for a new round. With bReposition set it clears the win and lose bools,
	/// returns to the local origin and snaps to idle.
	/// </summary>
	public void ResetVars(bool bReposition = true)
	{
		if (bReposition)
		{
			_animator.SetBool(_hash.winnerBool, false);
			_animator.SetBool(_hash.looserBool, false);
			_transform.localPosition = Vector3.zero;
			_animator.Play( _hash.idleState );
		}

		// The enemy always starts at full life. The player takes the value stored in GlobalVars,
		// so damage can carry over, and falls back to full life without GlobalVars.
		if (IsEnemy())
		{
			life = (int)Const.FightersLife;
		}
		else
		{
			life = GlobalVars.Instance ? GlobalVars.Instance.GetLifeBar(champion) : (int)Const.FightersLife;
		}

		lastHitTime = 0;
		lastFillerActionTime = 0;
		lastFillerReactionTime = 0;

		ResetAttackCounters();

		numFillers = 0;

		bCanGrab = false;
		bIsGrabbed = false;
		grabTransform = null;

		if(audio) {
			audio.clip = null;
		}

		// updated by animation events
		CanHit = true;
	}

	/// <summary>
	/// Calling Update(0.1f) right after Play applies the idle pose at once instead of waiting for
	/// the next Animator step.
	/// </summary>
	public void ResetAnimations()
	{
		_animator.Play( _hash.idleState );
		_animator.Update(0.1f);

		HideTrail();
	}

	/// <summary>
	/// Unlike ResetAnimations, this blends to idle over BLEND_TIME.
	/// </summary>
	public void ForceIdle()
	{
		_animator.CrossFade(_hash.idleState, BLEND_TIME);
		HideTrail();
	}

	/// <summary>
	/// Within a champion distance below 2 this deals a forced hard hit. Otherwise it releases the
	/// grab.
	/// </summary>
	private void OnGrabAttack()
	{
		if(!Game.Instance) return;

		if(Game.Instance.DistanceBetweenChampions < 2) {
			OnHardAttack();
		} else {
			OnGrabRelease();
		}
	}

	/// <summary>
	/// Deals a hit to the opponent at a point 2 units up and 1 unit forward from its origin.
	/// </summary>
	private void OnHardAttack()
	{
		if(!Game.Instance) return;

		Fighter op = Game.Instance.GetOpponent( this );
		if( op )
		{
			// Opens this fighter's own CanHit just for the call so the opponent's Hit passes its
			// permission check, then closes it again.
			CanHit = true;

			Vector3 pos = op._transform.position + op._transform.up * 2 + op._transform.forward * 1;

			// Both force flags are true. Unless this fighter is in a perfect attack, the opponent
			// takes Special damage and a fall-back.
			op.Hit(pos, true, true);

			CanHit = false;
		}
	}

	private void OnComboAttack()
	{
		if(!Game.Instance) return;

		Fighter op = Game.Instance.GetOpponent( this );
		if( op )
		{
			CanHit = true;
			
			Vector3 pos = op._transform.position + op._transform.up * 2 + op._transform.forward * 1;
			
			// No force flags are passed, so the damage type depends only on this fighter's
			// animation state at that moment.
			op.Hit(pos, false);

			CanHit = false;
		}
	}

	/// <summary>
	/// Enemy decisions are made inside the player's Update. The enemy's own Update computes the
	/// same values, but it never enters the branch because bIsPlayer is false.
	/// </summary>
	private void Update()
	{
		if (isMenuFighter)
			return;

		if (!Game.Instance || !Game.Instance.CanPause())
			return;

		Fighter opponent = Game.Instance.GetOpponent( this );

		ObscuredBool bIsPlayer = IsPlayer();
		ObscuredBool bIsIdle = IsIdle();
		// True when the fighter is not blending between states, despite the name.
		ObscuredBool bInTransition = !InTransition();

		ObscuredBool bOIsIdle = opponent.IsIdle();
		ObscuredBool bOInTransition = !opponent.InTransition();

		// Because lastFillerTime is static and set to Time.time below, only one decision can
		// happen per frame.
		ObscuredBool fillerCondition = lastFillerTime < Time.time;

		if(bIsPlayer && opponent && bIsIdle && bInTransition && bOIsIdle && bOInTransition && fillerCondition)
		{
			lastFillerTime = Time.time;

			ObscuredBool bIsEnemy = opponent.IsEnemy();
			ObscuredInt attacksCount = opponent.GetAllAttacksCount();
			ObscuredInt numComboAttacks = DifficultyMgr.Instance ? DifficultyMgr.Instance.GetNumComboAttacks() : 0;

			// The enemy attacks only while its combo, perfect and special total is below the
			// difficulty's combo count, and only after at least one filler unless the difficulty
			// is SureLose.
			if(bIsEnemy && DifficultyMgr.Instance && (int)attacksCount < (int)numComboAttacks
				&& (numFillers > 0 || GlobalVars.Instance.Difficulty == Const.Difficulty.SureLose))
			{
				// The chances are nested, so the real chance of Perfect is the product of the two.
				// If both were 0.5, the result would be 25% Perfect, 25% Special and 50% Combo.
				if(Random.Range(0f,1f) <= Const.EnemySpecialAttackChance)
				{
					if(Random.Range(0f,1f) <= Const.EnemyPerfectAttackChance)
					{
						opponent.Attack(Const.AttackType.Perfect);
					}
					else
					{
						opponent.Attack(Const.AttackType.Special);
					}
				}
				else
				{
					opponent.Attack(Const.AttackType.Combo);
				}
			}
			else
			{
				numFillers++;

				// Random.Range with ints excludes the upper bound, so this gives 0, 1/3, 2/3 or 1
				// as the Animator blend value.
				float randomFiller = Random.Range(0, 4) / 3f;

				// A coin flip decides which side acts and which reacts. Both sides use the same
				// blend value.
				if(Random.Range(0f,1f) < 0.5f)
				{
					FillerAction(randomFiller);
					opponent.FillerReaction(randomFiller);
				}
				else
				{
					FillerReaction(randomFiller);
					opponent.FillerAction(randomFiller);
				}
			}
		}
	}

	/// <summary>
	/// Deactivation waits for the end of the current frame in WaitDisable instead of happening
	/// inside this call.
	/// </summary>
	public void OnFinishSlideOut()
	{
		StartCoroutine( WaitDisable() );
	}

	IEnumerator WaitDisable()
	{
		yield return new WaitForEndOfFrame();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Reacts to contact with this fighter's colliders, but only during a running game. Hits on the
	/// floor layer are ignored.
	/// </summary>
	public void OnColliderHit(Collider other)
	{
		if( other.gameObject.layer == LayerMask.NameToLayer("FloorCollider") )
			return; // we just ignore it

		ObscuredBool moveCondition = GlobalVars.Instance && GlobalVars.Instance.OnGame() && Game.Instance;

		if ( !moveCondition )
			return;

		Fighter opponent = Game.Instance.GetOpponent(this);

		if(opponent == null) {
			Debug.LogError("opponent not found! This should not happen");
			return;
		}
		
		// A grabber collider from an opponent that is in a special attack with grabbing enabled
		// starts a grab. Any other contact during the opponent's special deals a hit.
		if( opponent.bCanGrab && opponent.IsSpecialAttack() && bIsGrabbed == false && other.GetComponent<GrabberCollider>() )
		{
			OnGrab(other.transform);
		}
		else if ( opponent.IsSpecialAttack() )
		{
			// No force flags are passed. The opponent is in a special attack at this point, so Hit
			// takes the Special damage path.
			Hit(false, false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		OnColliderHit(other);
	}
	
	/// <summary>
	/// Ignored while the opponent is itself grabbed. Once grabbed, LateUpdate pins this fighter's x
	/// position to the grabbing transform.
	/// </summary>
	private void OnGrab(Transform t)
	{
		Fighter op = Game.Instance.GetOpponent(this);

		if(op.IsGrabbed) return;

		if(!bIsGrabbed)
		{
			PlayGrabReactionAnimation();
			bIsGrabbed = true;
			grabTransform = t;
		}
	}

	private void OnGrabRelease()
	{
		bIsGrabbed = false;
		grabTransform = null;
	}

	public void CanGrabTrue()
	{
		bCanGrab = true;
	}

	/// <summary>
	/// Ending the grab window also frees an opponent that is still held.
	/// </summary>
	public void CanGrabFalse()
	{
		Fighter op = Game.Instance.GetOpponent(this);

		if(op.bIsGrabbed)
		{
			op.OnGrabRelease();
		}

		bCanGrab = false;
	}

	public void CanHitTrue()
	{
		CanHit = true;
	}

	public void CanHitFalse()
	{
		CanHit = false;
	}

	/// <summary>
	/// Picks the divisor applied to base damage, taken from the attacker's toy box data and indexed
	/// by the attacker's last animation id. It returns 6 without GlobalVars and 1 when no data is
	/// found.
	/// </summary>
	private int GetAttackDamageDivisor(Const.AttackType attackType)
	{
		if (!GlobalVars.Instance)
		{
			return 6;
		}

		Fighter opponent = Game.Instance.GetOpponent(this);

		ToyBoxData tbData = GlobalVars.Instance.GetTBDataByChampion(opponent.champion);

		if (tbData != null)
		{
			int ret = 1;
			switch (attackType)
			{
			case Const.AttackType.Combo:
				ret = tbData.comboAttackDamageDivisor[opponent.LastRandomAttack];
				break;

			case Const.AttackType.Perfect:
				// Perfect animations use ids 4 and up, so id 4 maps to table index 0 and id 5 maps
				// to index 1. The clamp below keeps the index inside the table.
				ObscuredInt perfectId = (opponent.LastRandomAttack - 4);

				if (perfectId < 0)
					print("invalid perfectId - negative (" + perfectId + ") " + opponent.name);

				if (perfectId >= tbData.perfectAttackDamageDivisor.Length)
					print("invalid perfectId - not enough comboAttacks, update animator controller (" + perfectId + ") " + opponent.name);

				perfectId = Mathf.Clamp(perfectId, 0, tbData.perfectAttackDamageDivisor.Length - 1);

				if (perfectId < 0 || perfectId >= tbData.specialAttackDamageDivisor.Length)
				{
					print("Const.AttackType.Perfect: invalid perfectId (out of index): " + (perfectId) + " out of " + (tbData.specialAttackDamageDivisor.Length));
					ret = 3;
				}

				ret = tbData.perfectAttackDamageDivisor[perfectId];
				break;

			// If the index is out of range it logs and uses 3. Otherwise the entry from the
			// special table is used.
			case Const.AttackType.Special:
				if (opponent.LastRandomAttack < 0 || opponent.LastRandomAttack >= tbData.specialAttackDamageDivisor.Length)
				{
					print("Const.AttackType.Special: invalid opponent.LastRandomAttack (out of index): " + (opponent.LastRandomAttack) + " out of " + (tbData.specialAttackDamageDivisor.Length));
					ret = 3;
				}
				else
					ret = tbData.specialAttackDamageDivisor[opponent.LastRandomAttack];
				break;

			default:
				Debug.LogError("need to implement attackType " + attackType.ToString());
				break;
			}

			return ret;
		}
		else
		{
			print("add divisor for combo attacks and for perfect moves...");
		}

		return 1;
	}

	/// <summary>
	/// Shows one HUD caption per hit. When the enemy is hit, it picks the first-hit caption or one
	/// for the attack type, replaced by ExtraDamage when the attacker has Power equipped. When the
	/// player is hit, the only caption is ExtraDefense, shown when Shield is equipped.
	/// </summary>
	void ShowFloatingText()
	{
		if(!FloatingTextMgr.Instance)
		{
			print("missing FloatingTextMgr.Instance");
			return;
		}

		// Branches are checked in order, so a hit while HitCount is zero always shows FirstHit,
		// whatever the attack.
		if(IsEnemy())
		{
			Fighter opponent = Game.Instance.GetOpponent(this);

			if(Game.Instance.HitCount == 0)
			{
				FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.FirstHit);
			}
			else if(opponent.IsSpecialAttack())
			{
				if(GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(opponent.champion, Const.SpecialType.Special04_Power))
				{
					FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.ExtraDamage);
				}
				else
				{
					FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.SpecialAttack);
				}
			}
			else if(opponent.IsPerfectAttack())
			{
				if(GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(opponent.champion, Const.SpecialType.Special04_Power))
				{
					FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.ExtraDamage);
				}
				else
				{
					FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.PerfectMove);
				}
			}
			else if(opponent.IsComboAttack())
			{
				if(GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(opponent.champion, Const.SpecialType.Special04_Power))
				{
					FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.ExtraDamage);
				}
				else
				{
					FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.ComboMove);
				}
			}
		}
		else if(IsPlayer())
		{
			if(GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(champion, Const.SpecialType.Special03_Shield))
			{
				FloatingTextMgr.Instance.Show(Const.HudFloatingTextType.ExtraDefense);
			}
		}
	}

	/// <summary>
	/// Uses this fighter's own offset point for the effect position and delegates to the full
	/// overload.
	/// </summary>
	public void Hit(bool bForceHit = false, bool bForceFallBack = false)
	{
		Vector3 pos = _transform.position + _transform.up * 2 + _transform.forward * 1;

		Hit(pos, bForceHit, bForceFallBack);
	}

	/// <summary>
	/// Applies one hit from the opponent to this fighter. It needs Game.Instance and, for the skin
	/// bonuses, AvatarSwitcherGame.Instance.
	/// </summary>
	public void Hit(Vector3 pos, bool bForceHit = false, bool bForceFallBack = false)
	{
		Fighter opponent = Game.Instance.GetOpponent(this);

		// Permission belongs to the attacker, and the whole hit is dropped while its CanHit is
		// false.
		if (!opponent.CanHit)
			return;

		ShowFloatingText();
		
		// Skin bonuses always come from the player's avatar: its defense when the player is hit
		// and its attack when the enemy is hit.
		MaterialChanger playerSkin = AvatarSwitcherGame.Instance.Player.GetComponent<MaterialChanger>();

		ObscuredFloat playerAttackFactor = 1;
		ObscuredFloat playerDefenseFactor = 1;
		ObscuredFloat opponentAttackPercFactor = 1;
		ObscuredFloat opponentWeaponPercFactor = 1;
		ObscuredFloat opponentDefensePercFactor = 1;
		ObscuredFloat level = 1;
		ObscuredFloat diffDamageFactor = 1;

		if (GlobalVars.Instance)
		{
			switch (GlobalVars.Instance.Difficulty)
			{
			// SureLose scales enemy stat bonuses against the player by 1.3. SureWin (level 2)
			// halves them and doubles the player's stat bonuses against the enemy.
			case Const.Difficulty.SureLose:
				diffDamageFactor = 1.3f;
				break;
			case Const.Difficulty.SureWin:
				level = 2;
				break;
			default:
				break;
			}
		}

		ObscuredFloat chargerDamageFactor = 1f;
		
		if (this.IsPlayer()) {

			if (GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(champion, Const.SpecialType.Special03_Shield)) {
				_shieldCreator.ShowShieldFx();
			}

			// A 20% skin defense bonus lowers this factor to 0.8, and Shield lowers it further by
			// SpecialDefense.
			playerDefenseFactor -= playerSkin.CurrentReskin.bonusDefense / 100f;

			if(GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(champion, Const.SpecialType.Special03_Shield)) {
				playerDefenseFactor -= Const.SpecialDefense;
			}

			if(GlobalVars.Instance) {
				// With an enemy Attack stat of 10 this factor becomes 1.1 normally, 1.13 on
				// SureLose and 1.05 on SureWin.
				opponentAttackPercFactor += GlobalVars.Instance.GetOpponentStat(Const.AvatarStatType.Attack) * diffDamageFactor / (100 * level);
				opponentWeaponPercFactor += GlobalVars.Instance.GetOpponentStat(Const.AvatarStatType.Weapon) * diffDamageFactor / (100 * level);
				opponentDefensePercFactor -= GlobalVars.Instance.GetAvatarStat(this.champion, Const.AvatarStatType.Defense) / 100f;
			}
		} 
		else 
		{	
			if (GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(opponent.champion, Const.SpecialType.Special04_Power)) {
				if (ComicFx.Instance) {
					ComicFx.Instance.ShowFx();		
				} else {
					Debug.LogError("comicfx GameObject needs to be activated in game scene!!");
				}
			}

			playerAttackFactor += playerSkin.CurrentReskin.bonusAttack / 100f;

			if (GlobalVars.Instance && GlobalVars.Instance.GetEquippedSpecials(opponent.champion, Const.SpecialType.Special04_Power)) {
				playerAttackFactor += Const.SpecialPower;
			}

			if (GlobalVars.Instance) {
				// Here the player's own stats scale damage dealt to the enemy. An Attack stat of
				// 10 on SureWin gives 1 + 10·2/100 = 1.2.
				opponentAttackPercFactor += GlobalVars.Instance.GetAvatarStat(Game.Instance.Player.champion, Const.AvatarStatType.Attack) * level / 100;
				opponentWeaponPercFactor += GlobalVars.Instance.GetAvatarStat(Game.Instance.Player.champion, Const.AvatarStatType.Weapon) * level / 100;
				opponentDefensePercFactor -= GlobalVars.Instance.GetOpponentStat(Const.AvatarStatType.Defense) / 100f;
			}

			// The charge bonus from the player's gesture applies only to damage the enemy takes.
			chargerDamageFactor = GetChargerDamageFactor();
		}

		lastHitTime = Time.time;

		// The player landing the first hit of the fight sets the first-hit bonus.
		if(Game.Instance.HitCount == 0 && IsEnemy() && GlobalVars.Instance)
		{
			GlobalVars.Instance.playerStats.firstHitBonus = true;
		}

		Game.Instance.HitCount++;

		ObscuredInt dmg = 0;

		Const.AttackType atkType;

        // The type is chosen from the attacker's animation state, in priority order. Forced flags
        // only matter when the attacker is not in a matching state. Combo damage leaves out the
        // charger factor, and Special damage uses the weapon stat instead of the attack stat.
        if (opponent.IsPerfectAttack())
		{
			atkType = Const.AttackType.Perfect;
			float subDmg = (float)Const.PerfectAttackDamage / (float)GetAttackDamageDivisor(Const.AttackType.Perfect);
			dmg = (int)( subDmg * playerAttackFactor * playerDefenseFactor * opponentAttackPercFactor * opponentDefensePercFactor * chargerDamageFactor );
		}
		else if (opponent.IsSpecialAttack() || bForceFallBack)
		{
			atkType = Const.AttackType.Special;
			float subDmg = (float)Const.SpecialAttackDamage / (float)GetAttackDamageDivisor(Const.AttackType.Special);
			dmg = (int)( subDmg * playerAttackFactor * playerDefenseFactor * opponentWeaponPercFactor * opponentDefensePercFactor * chargerDamageFactor );
		}
		else if (opponent.IsComboAttack() || bForceHit)
		{
			atkType = Const.AttackType.Combo;
			float subDmg = (float)Const.ComboAttackDamage / (float)GetAttackDamageDivisor(Const.AttackType.Combo);
			// The product is truncated to int. For example, 100 / 4 · 1 · 0.8 · 1.1 · 1 = 22.
			dmg = (int)( subDmg * playerAttackFactor * playerDefenseFactor * opponentAttackPercFactor * opponentDefensePercFactor );
		}
		else
		{
			// Other deals no damage here, but the minimum below still costs 1 life.
			atkType = Const.AttackType.Other;
		}


		//VIKING Battle Axe Attack Damage Power Up...
		if(IsEnemy() && GlobalVars.Instance && GlobalVars.Instance.RoundId == Const.FreeSwitcherRound && Game.Instance.Player.champion == Const.Champion.Viking)
		{
			// Applies only when the enemy is hit, so the player's damage grows 2.5 times, for
			// example from 40 to 100.
			dmg = (int)((float)dmg * 2.5f);
		}

		
		if(IsPlayer())
		{
			// Uses life before this hit's subtraction. Damage to the player is scaled toward the
			// max multiplier at full life and toward the min as life runs out. Mathf.Lerp clamps t
			// to 0..1.
			ObscuredFloat playerDifficultyDmgMult = Mathf.Lerp(Const.EnemyDamageMinMultiplier, Const.EnemyDamageMaxMultiplier, life / Const.FightersLife);

			dmg = (int)((float)dmg * playerDifficultyDmgMult);
		}

		if(FxEmitter.Instance)
		{
			FxEmitter.Instance.EmitFx(pos, atkType);
		}

		// Every accepted hit costs at least 1 life.
		if(dmg <= 0)
			dmg = 1;

		// Goes through the setter so the player's life bar is updated.
		Life -= dmg;
				
		if(IsPlayer())
		{
			AvatarSwitcherGame.Instance.Switcher.Refresh();
		}
		
		SpawnDamageText(dmg);

		// Death and the game-over sequence run only once, because later hits find IsGameOver
		// already set.
		if (Life <= 0) 
		{
			if(!Game.Instance.IsGameOver)
			{
				Game.Instance.CameraShake();

				Death();

				// The tag decides the outcome: if the enemy died the player wins, otherwise the
				// player loses.
				if (tag == "Enemy") {

					StartCoroutine(Game.Instance.OnGameOver(Const.GameState.Winner));
					Game.Instance.Player.Winner();
					Game.Instance.Enemy.Looser();
				} else {

					StartCoroutine(Game.Instance.OnGameOver(Const.GameState.Looser));
					Game.Instance.Player.Looser();
					Game.Instance.Enemy.Winner();
				}
			}
		} 
		else
		{
			if (opponent.IsSpecialAttack() || bForceFallBack) 
			{
				Game.Instance.CameraShake();
				
				// While a timing or gesture prompt is on screen, the player only flinches instead
				// of falling back.
				if(IsPlayer() && (TimingMechanicMgr.Instance.IsShowing || Game.Instance.IsShowingGesture))
				{
					PlayHitAnimation();
				}
				else
				{
					PlayFallBackAnimation();
				}
			} 
			else if (opponent.IsComboAttack() || bForceHit) 
			{
				Game.Instance.CameraShake();

				// A combo hit does not interrupt this fighter's own combo or special attack.
				if (!IsAttacking())
				{
					PlayHitAnimation();
				}
			}
		}
		
		// Drops start from Const.MinRoundForDrops.
		ObscuredBool canDrop = GlobalVars.Instance && !(GlobalVars.Instance.RoundId < Const.MinRoundForDrops);
		
		if (canDrop)
		{
			SpawnDrop(opponent);
		}
	}

	/// <summary>
	/// Rolls one drop when the enemy is hit. With r in 0..1, an Energy drop needs r ≥ 1 −
	/// perfectMin, a perfect attack and no energy bars. A Diamond drop needs r ≥ 0.99, a special or
	/// perfect attack and at most five bars. Otherwise r ≥ 0.5 gives coins.
	/// </summary>
	void SpawnDrop(Fighter opponent)
	{
		ObscuredBool bOnGame = GlobalVars.Instance && GlobalVars.Instance.OnGame();
		ObscuredBool bLessThan5 = GlobalVars.Instance && !(GlobalVars.Instance.EnergyBarsCount > 0);
		ObscuredBool bLessThan50 = GlobalVars.Instance && !(GlobalVars.Instance.EnergyBarsCount > 5);

		if (IsEnemy() && DropSpawner.Instance && (bool)bOnGame && (Game.Instance) && !Game.Instance.IsGameOver)
		{
			ObscuredFloat chance = 0.5f;

			ObscuredFloat perfectMin = 0.05f;
			
			// Owning the Samurai toy box raises the energy chance to 15% (r ≥ 0.85) and allows it
			// with up to two bars.
			if(GlobalVars.Instance.GetTBIsPurchased(Const.Champion.Samurai))
			{
				bLessThan5 = GlobalVars.Instance && !(GlobalVars.Instance.EnergyBarsCount > 2);
				
				perfectMin *= 3f;
			}

			ObscuredFloat moneyMin = 0.01f;
			ObscuredFloat chanceOfPriceDrops = Random.Range(0f,1f);

			// Checks run in order. A perfect hit with r ≥ 0.99 that fails the energy condition can
			// still produce a Diamond drop.
			if(chanceOfPriceDrops >= 1 - perfectMin && opponent.IsPerfectAttack() && (bool)bLessThan5)
			{
				DropSpawner.Instance.Spawn(Const.DropType.Energyx1);
			}
			else if(chanceOfPriceDrops >= 1 - moneyMin && (opponent.IsSpecialAttack() || opponent.IsPerfectAttack()) && (bool)bLessThan50)
			{
				DropSpawner.Instance.Spawn(Const.DropType.Diamondx1);
			}
			else if(chanceOfPriceDrops >= 1 - chance)
			{
				DropSpawner.Instance.Spawn(Const.DropType.Coinx50);
			}
		}
	}

	/// <summary>
	/// The charger charge takes priority over the swiper charge. Either one is mapped by Lerp (t
	/// clamped to 0..1) between the min and max multipliers. With no charge the factor is 1.
	/// </summary>
	float GetChargerDamageFactor()
	{
		ObscuredFloat factor = 1f;

		if(ChargerMgr.Instance.Charge > 0)
		{
			factor = Mathf.Lerp(Const.ChargerDamageMinMultiplier, Const.ChargerDamageMaxMultiplier, ChargerMgr.Instance.Charge);
		}
		else if(SwiperMgr.Instance.Charge > 0)
		{
			factor = Mathf.Lerp(Const.ChargerDamageMinMultiplier, Const.ChargerDamageMaxMultiplier, SwiperMgr.Instance.Charge);
		}

		return factor;
	}

	private void ResetAttackCounters()
	{
		for(int i = 0; i < GlobalVars.NumAttackTypes; i++)
		{
			numAttacks[i] = 0;
		}
	}
	
	/// <summary>
	/// Updates the local counter and, for the player, the global move totals and player stats.
	/// Combo, Perfect and Special use slots 0, 1 and 2.
	/// </summary>
	void IncrementAttackCounter(Const.AttackType attackType)
	{
		switch(attackType)
		{
			case Const.AttackType.Combo:
				if(Game.Instance && IsPlayer() && GlobalVars.Instance)
				{
					GlobalVars.Instance.NumMovesCombos++;
					GlobalVars.Instance.playerStats.numAttacks[0]++;
				}
				numAttacks[0]++;
				break;
			case Const.AttackType.Perfect:
				if(Game.Instance && IsPlayer() && GlobalVars.Instance)
				{
					GlobalVars.Instance.NumMovesPerfects++;
					GlobalVars.Instance.playerStats.numAttacks[1]++;
				}
				numAttacks[1]++;
				break;
			case Const.AttackType.Special:
				if(Game.Instance && IsPlayer() && GlobalVars.Instance)
				{
					GlobalVars.Instance.NumMovesSpecials++;
					GlobalVars.Instance.playerStats.numAttacks[2]++;
				}
				numAttacks[2]++;
				break;
			default:
				Debug.LogError("undefined attack type "+attackType.ToString());
				break;
		}
	}

	public int SetNumAttacks(Const.AttackType attackType)
	{
		return numAttacks[(int)attackType];
	}

	public int GetNumAttacks(Const.AttackType attackType)
	{
		return numAttacks[(int)attackType];
	}

	/// <summary>
	/// Sums every slot from Combo through Special, inclusive, by enum value.
	/// </summary>
	public int GetAllAttacksCount()
	{
		int attacksCount = 0;

		for(int i = (int)Const.AttackType.Combo; i <= (int)Const.AttackType.Special; i++)
		{
			attacksCount += numAttacks[i];
		}
		
		return attacksCount;
	}

	/// <summary>
	/// Starts an attack of the given type. Each case returns early if a conflicting attack is
	/// already playing. The trail is shown before those checks.
	/// </summary>
	public void Attack(Const.AttackType attackType, int bForceAnimId = -1)
	{
		ShowTrail();

		switch(attackType)
		{
			case Const.AttackType.Combo:
				if (IsComboAttack () || IsSpecialAttack ())
					return;

				// Pick a random combo animation and play it.
				int randomCombo = Random.Range( 0, 4 );
				// Ids 0 to 3 are regular combos, which PlayComboAnim counts as Combo.
				PlayComboAnim( randomCombo );
				break;
			case Const.AttackType.Special:
				if (IsSpecialAttack ())
					return;

				if(GetComponent<CinematicCameras>())
				{
					GetComponent<CinematicCameras>().ActivateRandomCamera();
				}

				// A special is also allowed when it comes through an active SpecialAttackListener,
				// or in the round where specials are free.
				bool bFromeSpecialListener = SpecialAttackListener.Instance && SpecialAttackListener.Instance.gameObject.activeInHierarchy;

				bool skillsAreFree = !GlobalVars.Instance || GlobalVars.Instance.RoundId == Const.FreeSpecialAttacksRoundId;

				bool bCanSlideStrike = skillsAreFree || GlobalVars.Instance.GetEquippedSpecials(champion, Const.SpecialType.Special01) || bFromeSpecialListener || IsEnemy();

				bool bCanFired = skillsAreFree || GlobalVars.Instance.GetEquippedSpecials(champion, Const.SpecialType.Special02) || bFromeSpecialListener || IsEnemy();

				// Without either special unlocked, the attack becomes a perfect-range combo
				// animation (id 4 or 5).
				if(!bCanSlideStrike && !bCanFired)
				{
					int randomSpecial2 = Random.Range( 4, 6 );
					PlayComboAnim( randomSpecial2 );
				}
				else if (bForceAnimId >= 0)
				{
					PlaySpecialAnim( bForceAnimId );
				}
				else
				{
					int randomSpecial = -1;

					// The player's choice comes from the HUD button. The enemy replaces it with a
					// coin flip between the two specials.
					Const.SpecialType selSpecial = HudSpecialButtonListener.Instance.SelectedSpecial;

					if(IsEnemy())
					{
						selSpecial = (Random.Range(0f,1f) < 0.5f) ? Const.SpecialType.Special01 : Const.SpecialType.Special02;
					}

					switch(selSpecial)
					{
						case Const.SpecialType.Special01:
							randomSpecial = 0;
							break;
						case Const.SpecialType.Special02:
							randomSpecial = 1;
							break;
						// Shield and Power have no special animation of their own, so they play a
						// perfect combo instead.
						case Const.SpecialType.Special03_Shield:
						case Const.SpecialType.Special04_Power:
							int randomSpecial2 = Random.Range( 4, 6 );
							PlayComboAnim( randomSpecial2 );
							return;
						default:
							Debug.LogError("undefined special "+HudSpecialButtonListener.Instance.SelectedSpecial.ToString());
						break;
					}

					PlaySpecialAnim( randomSpecial );
				}
				break;
			case Const.AttackType.Perfect:
				if (IsPerfectAttack ())
					return;

				// Pick random perfect move!
				int randomPerfect = Random.Range( 4, 6 );
				PlayComboAnim( randomPerfect );
				break;
			default:
				Debug.LogError("undefined AttackType "+attackType.ToString());
				break;
		}
	}

	/// <summary>
	/// Plays a combo animation and records its id in lastRandomAttack. The id is sent as a blend
	/// value id / (NUM_COMBO_ANIMS − 1), so id 0 maps to 0 and the top id maps to 1.
	/// </summary>
	private void PlayComboAnim( int bForceAnimId = -1 )
	{
		// Set a random attack id between 0 and 1.
		int randomCombo = Random.Range( 0, Const.NUM_COMBO_ANIMS );
		if (bForceAnimId >= 0)
		{
			randomCombo = bForceAnimId;

		}
		float randomComboFloat = ( ( float ) randomCombo / ( float ) ( Const.NUM_COMBO_ANIMS - 1 ) );
		lastRandomAttack = randomCombo;
		_animator.SetFloat(_hash.comboAttackTypeFloat, randomComboFloat);

		// Set the attack bool to true.
		_animator.SetBool(_hash.comboAttackBool, true);

		// Transition to the attack state with a crossfade.
		_animator.CrossFade(_hash.comboAttackBTState, 0.1f);

		// Ids of 4 and above are counted as Perfect, while IsPerfectAttack detects perfects by a
		// blend value of at least 0.8.
		if (randomCombo >= 4)
		{
			IncrementAttackCounter(Const.AttackType.Perfect);
		}
		else
		{
			IncrementAttackCounter(Const.AttackType.Combo);
		}
	}

	/// <summary>
	/// Closes CanHit when the special starts, so contacts cannot deal damage until CanHitTrue opens
	/// it again. There is no crossfade here; the special state is entered through specialAttackBool
	/// alone.
	/// </summary>
	private void PlaySpecialAnim( int bForceAnimId = -1 )
	{
		CanHit = false;

		// Set a random attack id between 0 and 1.
		int randomSpecial = Random.Range( 0, Const.NUM_SPECIAL_ANIMS );
		if (bForceAnimId >= 0)
		{
			randomSpecial = bForceAnimId;
		}
		// Normalised the same way as combos, giving ids 0 and 1 the blend values 0 and 1 when
		// NUM_SPECIAL_ANIMS is 2.
		float randomSpecialFloat = ( ( float ) randomSpecial / ( float ) ( Const.NUM_SPECIAL_ANIMS - 1 ) );
		lastRandomAttack = randomSpecial;
		_animator.SetFloat(_hash.specialAttackTypeFloat, randomSpecialFloat);
		
		// Set the attack bool to true.
		_animator.SetBool(_hash.specialAttackBool, true);
		
		IncrementAttackCounter(Const.AttackType.Special);
	}

	public void Winner()
	{
		_animator.SetBool(_hash.winnerBool, true);

		HideTrail();
	}

	public void Looser()
	{
		_animator.SetBool(_hash.looserBool, true);
		
		HideTrail();
	}

	/// <summary>
	/// Picks a random taunt and sends it as a 0..1 blend value. The bool is cleared in the next
	/// LateUpdate.
	/// </summary>
	public void Taunt()
	{
		_animator.SetBool(_hash.tauntBool, true);

		float randomTauntFloat = ( ( float ) Random.Range( 0, Const.NUM_TAUNT_ANIMS ) / ( float ) ( Const.NUM_TAUNT_ANIMS - 1 ) );
		_animator.SetFloat(_hash.tauntTypeFloat, randomTauntFloat);
	}

	public void Death()
	{
		_animator.SetBool(_hash.deathBool, true);

		HideTrail();
	}

	/// <summary>
	/// Turns off any cinematic cameras before walking forward.
	/// </summary>
	public void MoveForward()
	{
		if(GetComponent<CinematicCameras>())
		{
			GetComponent<CinematicCameras>().DeactivateAllCameras();
		}

		_animator.SetBool(_hash.moveForwardBool, true);

		HideTrail();
	}

	public void MoveForwardToIdle()
	{
		_animator.SetBool(_hash.moveForwardToIdleBool, true);
	}

	public void SlideOut()
	{
		_animator.SetBool(_hash.slideOutBool, true);

		HideTrail();
	}

	public void SlideIn()
	{
		_animator.SetBool(_hash.slideInBool, true);

		HideTrail();
	}

	/// <summary>
	/// The time stamp keeps the action bool alive through this frame's LateUpdate.
	/// </summary>
	public void FillerAction(float randomVal)
	{
		lastFillerActionTime = Time.time;
		
		_animator.SetBool(_hash.fillerActionBool, true);
		_animator.SetFloat(_hash.fillerActionTypeFloat, randomVal);
	}

	public void FillerReaction(float randomVal)
	{
		lastFillerReactionTime = Time.time;
		
		_animator.SetBool(_hash.fillerReactionBool, true);
		_animator.SetFloat(_hash.fillerReactionTypeFloat, randomVal);
	}

	#endregion

	/// <summary>
	/// Sets the avatar colliders' scale to 1 during special or perfect attacks and to 0 otherwise.
	/// </summary>
	void UpdateAvatarColliderScale()
	{
		float scale = 0;

		if (IsSpecialAttack() || IsPerfectAttack())
		{
			scale = 1;
		}

		if(_avatarColliders != null)
			_avatarColliders.UpdateScale(scale);
	}

	#region LateUpdate

	/// <summary>
	/// Runs each frame after the Animator has read its parameters. It clears action bools so they
	/// work as one-shot pulses and keeps the grabbed fighter aligned with its grabber.
	/// </summary>
	void LateUpdate()
	{
		UpdateAvatarColliderScale();

		if(bIsGrabbed)
		{
			Vector3 pos = transform.position;
			pos.x = grabTransform.position.x;
			transform.position = pos;
		}

		// Null out some bools.
		_animator.SetBool(_hash.specialAttackBool, false);
		_animator.SetBool(_hash.comboAttackBool, false);
		_animator.SetBool(_hash.tauntBool, false);
		
		// Bools set by filler or hit calls in this same frame are left on, so they last until the
		// next LateUpdate.
		if(lastFillerActionTime != Time.time)
			_animator.SetBool(_hash.fillerActionBool, false);
		
		if(lastFillerReactionTime != Time.time)
			_animator.SetBool(_hash.fillerReactionBool, false);
		
		// Death is set inside Hit together with lastHitTime, so deathBool lasts the same frame as
		// hitBool.
		if(lastHitTime != Time.time)
		{
			_animator.SetBool(_hash.hitBool, false);
			_animator.SetBool(_hash.fallBackBool, false);
			_animator.SetBool(_hash.deathBool, false);
		}
		
		_animator.SetBool(_hash.moveForwardBool, false);
		_animator.SetBool(_hash.moveForwardToIdleBool, false);
		_animator.SetBool(_hash.slideInBool, false);
	}

	#endregion

	#region animation fnc

	/// <summary>
	/// Any grab is released before the reaction plays.
	/// </summary>
	public void PlayFallBackAnimation()
	{
		OnGrabRelease();

		_animator.SetBool(_hash.fallBackBool, true);
		HideTrail();
	}

	public void PlayHitAnimation()
	{
		OnGrabRelease();

		_animator.SetBool(_hash.hitBool, true);
	}

	/// <summary>
	/// Unlike PlayHitAnimation, this keeps the grab active.
	/// </summary>
	public void PlayGrabReactionAnimation()
	{
		_animator.SetBool(_hash.hitBool, true);
	}

	#endregion

	#region animation queries
	
	// Return true if isPerfectAttack, isSpecialAttack, or isComboAttack.
	public bool IsAttacking()
	{
		return IsSpecialAttack() || IsComboAttack();
	}

	public bool IsPerfectAttack()
	{
		// A combo-state animation counts as perfect when its blend value is 0.8 or higher.
		if ( IsPlayingAnimation( _hash.comboAttackBTState ) && _animator.GetFloat(_hash.comboAttackTypeFloat) >= 0.8f )
			return true;

		return false;
	}

	public bool IsSpecialAttack()
	{
		if ( IsPlayingAnimation( _hash.specialAttackBTState ) )
			return true;
		return false;
	}

	public bool IsComboAttack()
	{
		if ( IsPlayingAnimation( _hash.comboAttackBTState ) )
			return true;
		return false;
	}

	public bool IsIdle()
	{
		return IsPlayingAnimation( _hash.idleState );
	}

	public bool IsMovingForward()
	{
		return IsPlayingAnimation( _hash.moveForwardState );
	}

	public bool IsDead()
	{
		return IsPlayingAnimation( _hash.deathState );
	}

	public bool IsFallback()
	{
		return IsPlayingAnimation( _hash.fallBackState );
	}

	public bool InTransition()
	{
		return _animator.IsInTransition(0);
	}
	
	public bool IsNextAnimation( int state )
	{
		if ( _animator.GetNextAnimatorStateInfo( 0 ).nameHash == state )
			return true;
		return false;
	}

	/// <summary>
	/// A state also counts as playing while the Animator is crossfading into it, so the queries
	/// report an attack from the first frame of its blend.
	/// </summary>
	private bool IsPlayingAnimation( int state )
	{
		if ( _animator.GetCurrentAnimatorStateInfo( 0 ).nameHash == state )
			return true;

		if ( InTransition() && IsNextAnimation( state ) )
			return true;

		return false;
	}

	#endregion

	/// <summary>
	/// An id outside the reskin array falls back to reskin 0.
	/// </summary>
	public Material GetReskinById(int reskinId)
	{
		MaterialChanger mc = GetComponent<MaterialChanger>();

		int reskID = reskinId;

		if(reskID < 0 || reskID >= mc.reskins.Length)
		{
			reskID = 0;
		}

		return mc.reskins[reskID].material;
	}

	public Material GetRandomReskin()
	{
		return GetComponent<MaterialChanger>().GetRandomReskin();
	}

	#region SWIPER, CHARGER & radar, etc.

	/// <summary>
	/// Starts the player's input mini-game for the current progression stage. It does nothing for
	/// the enemy, outside a game, or before the SureWin tutorial round.
	/// </summary>
	public void ShowGesture()
	{
		if (!GlobalVars.Instance || !GlobalVars.Instance.OnGame())
		{
			return;
		}

		if(IsEnemy())
		{
			return;
		}

		if(GlobalVars.Instance.ReachedRoundId < Const.TutorialSureWinRound)
		{
			return;
		}
		else if((int)GlobalVars.Instance.ReachedRoundId <= Const.TutorialNodesCount - 1 || GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_SwiperEnabled)
		{
			// Tutorial rounds and the swiper-unlock round always use the swiper.
			StartSwiper();
		}
		else if(GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_ChargerEnabled_RadialFill || GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_ChargerEnabled_CircleScale)
		{
			StartCharger();
		}
		else if(GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_DotsEnabled)
		{
			DotConnectMgr.Instance.ShowPattern(Const.DotConnectType.Quad);
		}
		else if(GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_RadarEnabled)
		{
			StartRadar();
		}
		else
		{
			// Past the unlock rounds, one roll picks a mechanic: 1/8 radar, 3/8 dots, 1/4 charger
			// and 1/4 swiper. Options that are not unlocked fall through, so a roll of 0.9 without
			// radar shows dots.
			float chanceOfRadar = UnityEngine.Random.Range(0f,1f);
			
			if(chanceOfRadar >= 7f/8 && GlobalVars.Instance.ProgressionReachedRound >= Const.ProgressionRound_RadarEnabled)
			{
				StartRadar();
			}
			else if(chanceOfRadar >= 1f/2 && GlobalVars.Instance.ProgressionReachedRound >= Const.ProgressionRound_DotsEnabled)
			{
				DotConnectMgr.Instance.ShowRandomPattern();
			}
			else if(chanceOfRadar >= 1f/4 && GlobalVars.Instance.ProgressionReachedRound >= Const.ProgressionRound_ChargerEnabled_RadialFill)
			{
				StartCharger();
			}
			else
			{
				StartSwiper();
			}
		}
	}

	/// <summary>
	/// The two charger-unlock rounds always use their own charger type. Later rounds choose 50/50
	/// once CircleScale is unlocked.
	/// </summary>
	void StartCharger()
	{
		if(GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_ChargerEnabled_RadialFill)
		{
			ChargerMgr.Instance.ShowCharger(Const.ChargerType.RadialFill);
		}
		else if(GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_ChargerEnabled_CircleScale)
		{
			ChargerMgr.Instance.ShowCharger(Const.ChargerType.CircleScale);
		}
		else if (GlobalVars.Instance.OnGame() && ChargerMgr.Instance && IsPlayer())
		{
			if (UnityEngine.Random.Range(0f,1f) >= 0.5f && GlobalVars.Instance.ProgressionReachedRound >= Const.ProgressionRound_ChargerEnabled_CircleScale)
			{
				ChargerMgr.Instance.ShowCharger(Const.ChargerType.CircleScale);
			}
			else
			{
				ChargerMgr.Instance.ShowCharger(Const.ChargerType.RadialFill);
			}
		}
	}
	
	/// <summary>
	/// Picks each swipe direction with equal chance.
	/// </summary>
	void StartSwiper()
	{
		float choice = UnityEngine.Random.Range(0f,1f);
		
		if(choice <= 0.25f)
		{
			SwipeUp();
		}
		else if(choice <= 0.50f)
		{
			SwipeDown();
		}
		else if(choice <= 0.75f)
		{
			SwipeRight();
		}
		else
		{
			SwipeLeft();
		}
	}
	
	void SwipeUp()
	{
		SwiperMgr.Instance.ShowSwiper(FingerGestures.SwipeDirection.Up, DetermineSwiper());
	}
	
	void SwipeDown()
	{
		SwiperMgr.Instance.ShowSwiper(FingerGestures.SwipeDirection.Down, DetermineSwiper());
	}
	
	void SwipeRight()
	{
		SwiperMgr.Instance.ShowSwiper(FingerGestures.SwipeDirection.Right, DetermineSwiper());
	}
	
	void SwipeLeft()
	{
		SwiperMgr.Instance.ShowSwiper(FingerGestures.SwipeDirection.Left, DetermineSwiper());
	}
	
	/// <summary>
	/// Tutorial rounds use the simple swiper and the swiper-unlock round uses the charger swiper.
	/// Later rounds choose 50/50.
	/// </summary>
	Const.SwiperType DetermineSwiper()
	{
		if((int)GlobalVars.Instance.ReachedRoundId <= Const.TutorialNodesCount - 1)
		{
			return Const.SwiperType.Simple;
		}
		else if(GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_SwiperEnabled)
		{
			return Const.SwiperType.Charger;
		}

		ObscuredFloat chanceOfChargerSwiper = UnityEngine.Random.Range(0f,1f);

		if(chanceOfChargerSwiper >= 1f/2 && GlobalVars.Instance.ProgressionReachedRound >= Const.ProgressionRound_SwiperEnabled)
		{
			return Const.SwiperType.Charger;
		}

		return Const.SwiperType.Simple;
	}


	/// <summary>
	/// Shows the radar mini-game.
	/// </summary>
	void StartRadar()
	{
		UIRadarMgr.Instance.ShowRadar(true);
	}
	#endregion
}
