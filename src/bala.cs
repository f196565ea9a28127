/*
 * Removes the bullet on its first collision of any kind, or after tiempoVida seconds when nothing
 * is hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bala : MonoBehaviour
{
    public float tiempoVida = 2f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(gameObject);
    }

    void Start(){
        StartCoroutine(DestruirBala());
    }

   IEnumerator DestruirBala(){
    yield return new WaitForSeconds(tiempoVida);
    Destroy(gameObject);
   }
}
