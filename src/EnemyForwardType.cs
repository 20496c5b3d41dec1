using UnityEngine;

/// <summary>
/// different types of enemies running toward the screen
/// 
/// ThreeLittleOnes is a group of 3 little creatues that run the screen,
/// GeneralEnemies is a single enemy running the screen
/// </summary>
public enum EnemyForwardType {
    ThreeLittleOnes,
    GeneralEnemies   
}
