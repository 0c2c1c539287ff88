/*
 * Sets the sorting layer and order on this particle renderer and on each direct child's renderer,
 * so all of them draw together.
 */
using UnityEngine;

public class ParticleSortLayer : MonoBehaviour
{
    public void SetLayer(string tmpLayer, int tmpOrder)
    {
        particleSystem.renderer.sortingLayerName = tmpLayer;
        particleSystem.renderer.sortingOrder = tmpOrder;
        foreach (Transform child in transform)
        {
            child.particleSystem.renderer.sortingLayerName = tmpLayer;
            child.particleSystem.renderer.sortingOrder = tmpOrder;
        }
    }
}
