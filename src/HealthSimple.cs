using UnityEngine;

/// <summary>
/// Holds health values only; it has no behaviour of its own.
/// </summary>
public class HealthSimple : MonoBehaviour
{
    public int health = 100;
    public int maxHealth = 100;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
