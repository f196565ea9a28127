using UnityEngine;

/// <summary>
/// Heart display driven by life; every heart above the life left is destroyed.
/// </summary>
public class vidas : MonoBehaviour
{


    public GameObject[] hearts;


    public int life;
    void Update()
    {
        if (life < 1){
            // A destroyed heart compares equal to null, so it is not reached again.
            if (hearts[0] != null) Destroy(hearts[0].gameObject);
        }

        if (life < 2){
            if (hearts[1] != null) Destroy(hearts[1].gameObject);
        }

        if(life < 3){
            if (hearts[2] != null) Destroy(hearts[2].gameObject);
        }
    }

    public void TakeDamage(int d)
    {
        life -= d;
    }
}
