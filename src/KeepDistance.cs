/*
 * Keeps player and enemy apart along x while letting idle fighters walk toward each other. Each
 * frame minDist is rebuilt from half the keepDistSize.y of both fighters; closer than minDist *
 * minDistFactor one fighter is pushed back, farther than minDist * maxDistFactor idle fighters
 * move forward. Reposition places both containers symmetrically about the origin.
 */
using UnityEngine;

public class KeepDistance : MonoBehaviour 
{
	public GameObject playerContainer;
	public GameObject enemyContainer;
	public GameObject floorCollider;
	public float minDistFactor = 1.1f;
	public float maxDistFactor = 1.2f;
	
	public float MaxDist
	{
		// Uses the minDist stored by the last Reposition or Update.
		get{return minDist * maxDistFactor;}
	}

	public void ZeroPlayers()
	{
		for (int i=0; i<AvatarSwitcherGame.Instance.players.Length; i++) 
		{
			AvatarSwitcherGame.Instance.players[i].transform.localPosition = Vector3.zero;
		}
	}

	public void ZeroEnemies()
	{
		for (int i=0; i<AvatarSwitcherGame.Instance.enemies.Length; i++) 
		{
			AvatarSwitcherGame.Instance.enemies[i].transform.localPosition = Vector3.zero;
		}
	}

	private static KeepDistance _instance = null;

	public static KeepDistance Instance
	{
		get{return _instance;}
	}
	
	/// <summary>
	/// The starting 3 is used until GetMinDist first succeeds, and is returned unchanged whenever
	/// no enemy exists.
	/// </summary>
	private float minDist = 3; // minimum distance between player and enemy at any time

	void Awake()
	{
		_instance = this;
	}

	public void Reposition()
	{
		minDist = GetMinDist();
		// With keepDistSize.y of 2 and 4, minDist is 1 + 2 = 3, and factor 1.1 gives dist 1.65:
		// containers sit at -1.65 and 1.65, 3.3 apart, exactly the KeepAway threshold.
		float dist = minDist * minDistFactor * 0.5f;
		playerContainer.transform.localPosition = new Vector3(-dist, 0, 0);
		enemyContainer.transform.localPosition = new Vector3(dist, 0, 0);
		floorCollider.transform.localPosition = new Vector3(0, -0.5f, 0);

		ZeroPlayers();
		ZeroEnemies();
	}

	void Update () 
	{
		minDist = GetMinDist();
		if (Game.Instance.Enemy == null) return;
		// For minDist 3, gaps between 3.3 and 3.6 trigger neither push nor advance, and in that
		// band any forward walk is stopped by KeepNear.
		KeepAway(minDist * minDistFactor);
		KeepNear(minDist * maxDistFactor);
	}

	private float GetMinDist()
	{
		if (Game.Instance.Enemy == null) 
		{
			Debug.LogError(
				"could not find Enemy, returning null instead.... try removing this error"
			);
			return minDist;
		}
		return Game.Instance.Player.keepDistSize.y * 0.5f
			+ Game.Instance.Enemy.keepDistSize.y * 0.5f;
	}

	private void KeepAway(float dist)
	{
		Fighter player = Game.Instance.Player;
		Fighter enemy = Game.Instance.Enemy;

		if(Game.Instance.GetDistBetweenAvatars() < dist)
		{
			// Grabbed fighters are left overlapping.
			if(enemy.IsGrabbed || player.IsGrabbed) return;

			// The attacker keeps its spot and the other fighter is moved; the player is assumed to
			// stand on the negative-x side, as Reposition places it.
			if (enemy.IsAttacking()) 
			{
				Vector3 tmpPos = player.transform.localPosition;
				tmpPos.x = enemy.transform.localPosition.x - dist;
				player.transform.localPosition = tmpPos;
			} 
			else 
			{
				Vector3 tmpPos = enemy.transform.localPosition;
				tmpPos.x = player.transform.localPosition.x + dist;
				enemy.transform.localPosition = tmpPos;
			}
		}
	}

	private void KeepNear(float dist)
	{
		Fighter player = Game.Instance.Player;
		Fighter enemy = Game.Instance.Enemy;

		if(Game.Instance.GetDistBetweenAvatars() > dist)
		{
			//player
			bool playerBusy = enemy.IsSpecialAttack() || enemy.InTransition();
			// A fighter starts walking only from idle and only while its opponent is neither in a
			// special attack nor in a transition.
			if(player.IsIdle() && !playerBusy) 
			{
				player.MoveForward();
			}
			//enemy
			bool enemyBusy = player.IsSpecialAttack() || player.InTransition();
			if(enemy.IsIdle() && !enemyBusy) 
			{
				enemy.MoveForward();
			}
		} 
		else
		{
			// Within range, any fighter still walking forward is switched back toward idle.
			if(player.IsMovingForward()) 
			{
				player.MoveForwardToIdle();
			}
			
			if(enemy.IsMovingForward()) 
			{
				enemy.MoveForwardToIdle();
			}
		}
	}
}
