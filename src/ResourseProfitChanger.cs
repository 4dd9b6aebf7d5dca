/*
 * Passes a flat amount or a percentage as an income bonus for the Resourse sprite to
 * CLevelController, which applies it; this component holds no state apart from the sprite.
 */
using UnityEngine;

namespace game
{
	//модификация модификация порядка ресурса
    public class ResourseProfitChanger : MonoBehaviour 
    {
        public Sprite Resourse;

        public void AddBonusIncomeResource(int count)
        {
            CLevelController.Instance.AddBonusIncomeResource(Resourse, count);
        }

        public void AddBonusIncomePercent(int persent)
        {
            CLevelController.Instance.AddBonusIncomeResourcePercent(Resourse, persent);
        }
    }
}
