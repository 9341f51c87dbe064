using System.Collections.Generic;
using UnityEngine;
namespace Assets.Script.Public.Helper
{
    /// <summary>
    /// 笛卡尔积
    /// </summary>
    public class DescartesGameObject
    {
        /// <summary>
        /// 从第 index 个集合起按顺序求笛卡尔积，任一集合为空时结果为空
        /// </summary>
        public static List<List<GameObject>> Descartes(List<List<GameObject>> lists, int index)
        {
            // Recurses from the last set backwards, so item order follows the order of the sets.
            List<List<GameObject>> result = new List<List<GameObject>>();
            // An index past the end, or an empty outer list, gives an empty result.
            if (index >= lists.Count)
            {
                return result;
            }
            // Last set: one single-item list per element, which the earlier sets are prepended to.
            if (index == lists.Count - 1)
            {
                lists[index].ForEach(c => result.Add(new List<GameObject>() { c }));
                return result;
            }
            // Example: {a,b} and {c,d} give [a,c],[a,d],[b,c],[b,d]. An empty set anywhere makes
            // rest or the outer loop empty, so nothing is produced.
            List<List<GameObject>> rest = Descartes(lists, index + 1);
            lists[index].ForEach(c =>
            {
                rest.ForEach(r =>
                {
                    List<GameObject> item = new List<GameObject>() { c };
                    item.AddRange(r);
                    result.Add(item);
                });
            });
            return result;
        }
    }
}
