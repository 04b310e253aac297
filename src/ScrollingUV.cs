/*
 * Scrolls a texture on this object's material at a constant rate per second.
 */
using UnityEngine;
 
public class ScrollingUV : MonoBehaviour
{
    public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
    public string textureName = "_MainTex";
 
    Vector2 uvOffset = Vector2.zero;
    Material shareMat;
        
    void Awake () {
        // The shared material is changed, so every renderer that uses it scrolls together.
        shareMat = GetComponent<Renderer>().sharedMaterial;
    }

    void LateUpdate()
    {
        // The offset keeps growing; with the default rate of (1, 0), x increases by 1 each second.
        uvOffset += ( uvAnimationRate * Time.deltaTime );
        shareMat.SetTextureOffset( textureName, uvOffset );        
    }
}
