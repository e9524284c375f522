/*
 * Defines a battle effect area controller whose constructor, Initialize and Update all have empty
 * bodies.
 */
using CaltaDex;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Labyrinth
{
    public class BattleEffectArea : UIBaseObjectController
    {

        public BattleEffectArea()
        {

        }

        public void Initialize()
        {

        }

        private void Update()
        {


        }


    }

}
