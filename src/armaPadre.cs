/*
 * Each frame, turns the object's right axis toward Pointerposition.
 */
using UnityEngine;

public class armaPadre : MonoBehaviour
{

    public Vector2 Pointerposition {get; set;}
    void Update()
    {
        transform.right = (Pointerposition - (Vector2) transform.position).normalized;
    }
}
