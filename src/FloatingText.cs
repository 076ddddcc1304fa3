/*
 * Shows a number that rises, fades out and then destroys itself, turned each frame to match the
 * main camera.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class FloatingText : MonoBehaviour
{
    public Color color = Color.white;

    private Vector3 crds_delta = new Vector3(0, 1.2f, 0);
    private float alpha;
    private float life_loss = 0.5f;
    private Camera cam;
    private Renderer rend;

    /// <summary>
    /// Replaces the default lifetime and rise speed of 0.5 per second and 1.2 units per second.
    /// </summary>
    public void setup(int points, float duration, float rise_speed)
    {
        GetComponent<TextMesh>().text = points.ToString();
        // The fade rate per second is the inverse of the lifetime: a duration of 2 gives 0.5, so
        // alpha falls from 1 to 0 in two seconds.
        life_loss = 1 / duration;
        crds_delta = new Vector3(0, rise_speed, 0);
    }

    void Start()
    {
        rend = GetComponent<Renderer>();
        alpha = 1;
        cam = Camera.main;
    }

    void Update()
    {
        transform.Translate(crds_delta * Time.deltaTime);
        alpha -= Time.deltaTime * life_loss;
        rend.material.color = new Color(color.r, color.g, color.b, alpha);
        if (alpha <= 0)
        {
            Destroy(gameObject);
        }
        transform.LookAt(cam.transform.position);
        // Copying the camera's rotation sets the final orientation and keeps the text parallel to
        // the screen.
        transform.rotation = cam.transform.rotation;
    }
}
