/*
 * Each Jump press flips nowTile between 0 and 1, and each tile is solid on one of the two values:
 * red tiles on 0, others on 1. A solid tile gets full alpha and its collider at once. An inactive
 * tile fades to 0.3 alpha and loses its collider 0.3 seconds later.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class JumpTile : MonoBehaviour
{
    public int nowTile;
    [SerializeField] private bool red;
    private Color color;
    private BoxCollider col;
    private bool colE;
    void Start()
    {
        color = GetComponent<Renderer>().material.color;
        col = GetComponent<BoxCollider>();
    }

    void Update()
    {
        if (CrossPlatformInputManager.GetButtonDown("Jump"))
        {
            nowTile += 1;

            if (nowTile > 1)
            {
                nowTile = 0;
            }
        }

        if (red)
        {
            if (nowTile == 0)
            {
                colE = true;
                color.a = 1.0f;
                colEnable();
            }
            else
            {
                colE = false;
                color.a = 0.3f;
                // This Invoke is scheduled again on every frame while the tile is inactive.
                // colEnable reads colE only when it fires, so a call still pending after the tile
                // turns solid again enables the collider rather than disabling it.
                Invoke("colEnable", 0.3f);
            }
        }
        else
        {
            if (nowTile == 1)
            {
                colE = true;
                color.a = 1.0f;
                colEnable();
            }
            else
            {
                colE = false;
                color.a = 0.3f;
                Invoke("colEnable", 0.3f);
            }
        }

        GetComponent<Renderer>().material.color = color;
    }

    private void colEnable()
    {
        col.enabled = colE;
    }
}
