using UnityEngine;

public class R_move : MonoBehaviour
{
    public float speed= 0.1f;
    public Renderer meshRenderer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolling the texture offset fakes road motion without moving the object.
        meshRenderer.material.mainTextureOffset += new Vector2(0, speed * Time.deltaTime);
    }
}
