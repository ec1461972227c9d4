/*
 * Scrolls a named texture on Mat by adding uvAnimationRate times frame time to an offset, so rate
 * (1, 1) moves one full tile per second.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimateTexture : MonoBehaviour
{
    public int MaterialIndex;
    public Material Mat;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 1.0f);
    public string TextureNameToAnimate;
    private Vector2 uvOffset = Vector2.zero;

    public void Update()
    {
        uvOffset += (uvAnimationRate * Time.deltaTime);
        // The offset keeps advancing while the renderer is disabled.
        if (renderer.enabled)  Mat.SetTextureOffset (TextureNameToAnimate, uvOffset);
    }
}
