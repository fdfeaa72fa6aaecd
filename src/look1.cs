using UnityEngine;

public class look1 : MonoBehaviour {
    // Set when the player reaches the level's goal.
    public static bool TargetAchieve;
}
