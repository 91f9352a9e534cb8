/*
 * Contract for projectiles: damage against an AI target's armor, and hitting an object.
 */
using UnityEngine;

public interface IAmmoAI
{
    void CalculateDamageForArmor(AI ai_target);
    void HitToObject();
} //Попадание снаряда
