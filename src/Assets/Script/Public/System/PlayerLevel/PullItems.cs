/*
 * Groups game objects with an integer type code that starts at -1.
 */
using System.Collections.Generic;
using UnityEngine;


public class PullItems
{
    public  int pullType=-1;//是否是弹射物
    public List<GameObject> pullItems = new List<GameObject>();

}
