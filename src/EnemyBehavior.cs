/*
 * Holds one Enemy reference in a public field and has no behavior of its own.
 */
using UnityEngine;

public class EnemyBehavior : MonoBehaviour {
	
	public Enemy enemy;
}
