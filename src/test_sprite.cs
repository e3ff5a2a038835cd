/*
 * Saves the texture that a skeleton animation renders with as a PNG. Start hooks update_final onto
 * the UpdateComplete event and forces one reset and one update. The handler then writes the mesh
 * renderer's main texture into the project's Assets folder.
 */
using UnityEngine;

using System.IO;

public class test_sprite : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();
        skeletonAnimation.UpdateComplete += update_final;
        skeletonAnimation.Reset();
        skeletonAnimation.Update();
    }
    public void update_final(SkeletonRenderer skeletonRenderer)
    {
        Renderer r = GetComponent<Renderer>();
        MeshRenderer mr = GetComponent<MeshRenderer>();
        Texture t_ = mr.material.mainTexture;
        assets_save_texture("Assets/01.ART/Npc/Texture/test.png", t_);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public static void assets_save_texture(string output_name, Texture t_)
    {
        // The cast throws if the texture is not a Texture2D, and EncodeToPNG needs a readable
        // texture.
        Texture2D t = (Texture2D)t_;
        byte[] bytes = t.EncodeToPNG();

        if (File.Exists(output_name))
        {
            File.Delete(output_name);
        }
        string output_name_ = output_name;
        File.WriteAllBytes(output_name, bytes);
    }
}
