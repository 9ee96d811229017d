/*
 * Moves a circular cutout in the mask material by setting _Center and the radius _Silder. It then
 * reassigns the material to the UITexture so the change shows. Hide sets the radius to 0.
 */
using UnityEngine;

public class GuideMaskController : MonoBehaviour
{
    public Material mat;
    public UITexture tex;
    /// <summary>
    /// Only x and y are set; z and w stay 0.
    /// </summary>
    private Vector4 center = new Vector4();

    public void SetTransform(Vector3 pos, float radius)
    {
        center.x = pos.x;
        center.y = pos.y;
        if (mat != null)
        {
            mat.SetVector("_Center", center);
            mat.SetFloat("_Silder", radius);
            applay();
        }
    }

    public void Hide()
    {
        if (mat != null)
        {
            mat.SetFloat("_Silder", 0);
            applay();
        }
    }

    private void applay()
    {
        // Setting null first means the following assignment is a real change of material rather
        // than the same reference again.
        tex.material = null;
        tex.material = mat;
    }
}
