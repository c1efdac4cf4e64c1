/*
 * At start, sets the material render queue of this object and each direct child to _RenderQueue
 * (4000 by default), so they draw later.
 */
using UnityEngine;

public class RenderFrontThanNGUIScript : MonoBehaviour {

    [SerializeField]
    private int _RenderQueue = 4000;

    void Start() {
        renderer.material.renderQueue = _RenderQueue;

        Transform myTransform = transform;
        // Only immediate children are covered. Grandchildren keep their own queue, and each child
        // needs a renderer.
        for (int i = 0; i < myTransform.childCount; ++i) {
            myTransform.GetChild(i).gameObject.renderer.material.renderQueue = _RenderQueue;
        }
    }

}
