using UnityEngine;

/// <summary>
/// The enemy's animation script, which the robot and the player's car hold.
/// </summary>
public class EnemyAnimationScript : MonoBehaviour
{
}
