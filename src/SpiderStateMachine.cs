using UnityEngine;

/// <summary>
/// Holds no behaviour. On a spider hit, SwordHit disables AIStateMachine, not this component.
/// </summary>
public class SpiderStateMachine : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
