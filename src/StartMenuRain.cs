/*
 * Every dropEvery seconds, stops the ball's rigidbody and moves it to a random spot within half of
 * width and height around this object, so it falls again. The gizmo draws a rectangle in the scene
 * view.
 */
using UnityEngine;
public class StartMenuRain : MonoBehaviour
{
    public Transform ball;
    public float width = 4.0f;
    public float height = 4.0f;
    public float dropEvery = 2.0f;
    /// <summary>
    /// Starts at -1 so the first Update drops the ball at once.
    /// </summary>
    private float timer = -1;

    void OnDrawGizmos()
    {
        Vector3 o = transform.position;        
        Debug.DrawLine(new Vector3(o.x + width * 0.5f, o.y, o.z + height * 0.5f), new Vector3(o.x + width * 0.5f, o.y, o.z - height * 0.5f));
        Debug.DrawLine(new Vector3(o.x + width * 0.5f, o.y, o.z - height * 0.5f), new Vector3(o.x - width * 0.5f, o.y, o.z - height * 0.5f));
        Debug.DrawLine(new Vector3(o.x - width * 0.5f, o.y, o.z - height * 0.5f), new Vector3(o.x - width * 0.5f, o.y, o.z + height * 0.5f));
        Debug.DrawLine(new Vector3(o.x - width * 0.5f, o.y, o.z + height * 0.5f), new Vector3(o.x + width * 0.5f, o.y, o.z + height * 0.5f));
    }

	void Update () {
        timer -= Time.deltaTime;
        if (timer < 0)
        {            
            timer = dropEvery;
            // Velocity is cleared so the ball restarts from rest instead of keeping its falling
            // speed.
            ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
            ball.position = new Vector3(transform.position.x + Random.Range(-width * 0.5f, width * 0.5f), transform.position.y, transform.position.z + Random.Range(-height * 0.5f, height * 0.5f));
        }
	}
}
