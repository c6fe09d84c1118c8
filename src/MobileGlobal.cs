/*
 * Holds game-wide static state (GUI camera, player, pause, level flags and monster counts),
 * prefabs loaded from Resources when the class is first used, and two math helpers.
 */
using UnityEngine;

public static class MobileGlobal
{
    //Cursor And Camera
    public static Transform guiCameraTransform;

    //Pause
    public static bool pausedGame;

    //Loading Screen
    public static GameObject loadingPrefab = (GameObject)Resources.Load("loadingPrefab");

    public static Transform characterTransform;
    public static PlayerHealthHandler healthHandler;

    //Enemies
    public static GameObject damageCollider = (GameObject)Resources.Load("damageCollider");
    public static GameObject damageColliderNPC = (GameObject)Resources.Load("damageColliderNPC");

    //Monsters
    public static int monstersAlive;
    public static int monstersLimit = 0;
    public static int monstersKilled;

    //Bonus Levels
    public static bool loading;
    public static bool levelLost;
    public static bool levelFinished;
    public static bool levelEnded;

    //FUNCTIONS
    
    //Just. Works.
    public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        // Both directions are flattened onto the plane normal to axis, and the cross product
        // supplies the sign. With axis up, dirA forward and dirB right the result is 90; swapping
        // the two gives -90.
        dirA -= Vector3.Project(dirA, axis);
        dirB -= Vector3.Project(dirB, axis);
        float a = Vector3.Angle(dirA, dirB);
        return a * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1); 
    }

    //Greatest comun divisor
    public static int CalculateRatio(int a, int b)
    {
        // Recursive Euclid: CalculateRatio(1920, 1080) passes through (1080, 840), (840, 240),
        // (240, 120) and (120, 0), then returns 120.
        return b == 0 ? a : CalculateRatio(b, a % b);
    }
}
