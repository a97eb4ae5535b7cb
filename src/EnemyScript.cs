using UnityEngine;

/// <summary>
/// The enemy's script, which the robot looks up on the enemy it fights.
/// </summary>
public class EnemyScript : MonoBehaviour
{
}
