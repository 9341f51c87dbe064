/*
 * Each frame, moves every queued object toward its target at its own speed and drops entries whose
 * object is null. When all remaining objects sit on their target x and y, inactive ones are
 * destroyed, each active one's Collider2D and earlier position go to the delegate, and the queue
 * empties.
 */
using Assets.Script.Public.Controller.Model;
using System.Collections.Generic;
using UnityEngine;
public class MoveAnything : MonoBehaviour
{
    public List<MoveQueue> _moveQueues = new List<MoveQueue>();

    public PlayerController.SplicingItemMoveAfert_D splicingItemMoveAfert_D;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        AnythingMoveToGrid();
    }
    void AnythingMoveToGrid()
    {
        //物体位移
        bool _isArrive = true;

        // Loops over a copy so that null entries can be removed mid-loop.
        foreach (var _node in new List<MoveQueue>(_moveQueues))
        {
            if (_node.Anything != null)
            {
                //判断碰撞障碍物位移到位前不能为空
                if (_node.Anything.transform.localPosition != new Vector3(_node.V3Int.x, _node.V3Int.y, _node.Anything.transform.localPosition.z))
                    _isArrive = false;
                
                // Arrival is tested before this step, so the delegate fires one frame after the
                // last object lands.
                _node.Anything.transform.localPosition = Vector3.MoveTowards(_node.Anything.transform.localPosition, _node.V3Int, _node.Move_Speed * Time.deltaTime);
            }
            else { _moveQueues.Remove(_node); }
        }

        if (_isArrive)
        {
            foreach (var _node in _moveQueues)
            {
                if (!_node.Anything.activeInHierarchy)
                {
                    DestroyImmediate(_node.Anything);
                    continue;
                }
                splicingItemMoveAfert_D(_node.Anything.GetComponent<Collider2D>(), _node.BeforeV3I);
            }
            _moveQueues.Clear();
        }
    }
}
