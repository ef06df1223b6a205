// Replacements for the asset-store FPS player kit and mini radar, written from the scripts' calls
// only: the fields they read and set, and FPSPlayer.ApplyDamage lowering hitPoints.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
    public bool removePrefabRoot;
    public bool zoomed;

    public void ApplyDamage(float damage) { hitPoints -= damage; }
}

public class FPSRigidBodyWalker : MonoBehaviour
{
    public GameObject mainObj;
    public float leanPos, leanAmt, inputX, fallingDistance;
    public bool sprintActive, jumping;
}

public class Ironsights : MonoBehaviour
{
    public float sprintStrafeRoll, walkStrafeRoll, jumpAmt;
}

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
}

public class PlayerWeapons : MonoBehaviour
{
}

public class SmoothMouseLook : MonoBehaviour
{
}

public class RadarSystem : MonoBehaviour
{
}
