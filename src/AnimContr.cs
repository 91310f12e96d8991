using UnityEngine;

public class AnimContr : MonoBehaviour
{
    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Keys are read directly each frame, so these clips restart every time the key is pressed
        // again.
        if (Input.GetKeyDown("s")) {
            anim.Play("ShutDown");
        }
        if (Input.GetKeyDown("w")) {
            anim.Play("WakeUp");
        }
        if (Input.GetKeyDown("d")) {
            anim.Play("Destroyed");
        }
    }
}
