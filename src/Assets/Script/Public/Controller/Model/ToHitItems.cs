/*
 * Holds two Unity GameObjects together as one mutable pair, ItemA and ItemB.
 */
using UnityEngine;
namespace Assets.Script.Public.Controller.Model
{
    public class ToHitItems
    {
        public GameObject ItemA;
        public GameObject ItemB;
    }
}
