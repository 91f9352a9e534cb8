using UnityEngine;

public class BulletAI : AmmoAI, IAmmoAI
{
	public void CalculateDamageForArmor(AI ai_target)
	{
		float d = ai_target.current_armor / 100f;
		// Armour is a percentage: above 50 the shot deals 1; from 25 to 50, e.g. 100 damage
		// against armour 40 gives (100 - 40) / 2 = 30.
		if (d > 0.5f) // если броня выше 50%, то урон минимальный
		{
			damage = 1f;
			return;
		}
		if (d >= 0.25f && d <= 0.5f) // если броня от 25% до 50%, то урон после брони уменьшается вдвое
		{
			damage = (damage - damage * d) / 2f;
			return;
		}
		// иначе вычитаем процент брони
		damage -= damage * d;
	}
	
	public void HitToObject()
	{
		// если ударились об кирпич, то детонируем пулю и уничтожаем ее
		if (r_hit.collider.gameObject.tag == brick_tag)
		{
			DetonateAmmo();
			Destroy(gameObject);
		}		
	}
}
