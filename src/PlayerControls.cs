using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player in a level: moves with the touch pad, carries the equipped weapons' gem bonuses and
/// ends the level on victory or game over.
/// </summary>
public class PlayerControls : MonoBehaviour {

	public float speed = 5f;
	public TouchPad touchPad;
	public BurningSkulls burningSkulls;

	[Space(10)]
	public WeaponsStats selectedWeapon;
	public bool victory;
	public bool gameOver;
	public int enemiesKilled;
	public int shotsCounted;
	public int shotsHit;

	PlayerInventory inventory;
	Health health;
	bool levelEnded;

	// Runs before the other scripts start, so they read the bonuses.
	void Awake () {
		inventory = FindObjectOfType<PlayerInventory> ();
		health = GetComponent<Health> ();

		if (inventory.primary1.name != string.Empty) {
			selectedWeapon = inventory.primary1;
		} else if (inventory.primary2.name != string.Empty) {
			selectedWeapon = inventory.primary2;
		} else {
			selectedWeapon = inventory.secondary;
		}

		health.maxHealth += inventory.primary1.maxHealthModifier + inventory.primary2.maxHealthModifier + inventory.secondary.maxHealthModifier;
		health.healthRegen += (int)(inventory.primary1.healthRegenModifier + inventory.primary2.healthRegenModifier + inventory.secondary.healthRegenModifier);
		health.damageReduction += (int)(inventory.primary1.damageReductionModifier + inventory.primary2.damageReductionModifier + inventory.secondary.damageReductionModifier);

		if (burningSkulls != null) {
			burningSkulls.skullCount += inventory.primary1.burningSkulls + inventory.primary2.burningSkulls + inventory.secondary.burningSkulls;
		}
	}

	void Update () {
		Vector2 direction = touchPad.GetDirection ();
		transform.position += new Vector3 (direction.x, 0, direction.y) * speed * Time.deltaTime;

		if (health.health <= 0) {
			GameHasEnded ();
		}

		if ((victory || gameOver) && !levelEnded) {
			levelEnded = true;

			// Winning the newest unlocked level unlocks the next one.
			if (victory && inventory.playingLevel == inventory.nextLevel) {
				inventory.nextLevel++;
			}

			inventory.SaveData ();
			SceneManager.LoadScene (0);
		}
	}

	public void GameHasEnded () {
		gameOver = true;
	}

	/// <summary>
	/// Counts the kill; the equipped weapons' life drain heals the player.
	/// </summary>
	public void EnemyKilled () {
		enemiesKilled++;
		health.Heal (inventory.primary1.drainLifeModifier + inventory.primary2.drainLifeModifier + inventory.secondary.drainLifeModifier);
	}
}
