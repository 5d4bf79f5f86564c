using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject[] Objetos;
    public int Seleccion;
    public int UltimaSeleccion;
    public Transform PosicionSpawn;
    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes the maximum, so the delay is 3 to 9 whole
        // seconds.
        Invoke("Spawn", Random.Range(3,10));
    }

    void Spawn()
    {
       Seleccion = Random.Range(0,Objetos.Length); 
       if (!Objetos[Seleccion].activeSelf)
        {
            Objetos[Seleccion].transform.position = PosicionSpawn.position;
            Objetos[Seleccion].SetActive(true);
            Invoke("Spawn", Random.Range(3,10));
        }
        else if (System.Array.Exists(Objetos, objeto => !objeto.activeSelf))
        {
            // This pick is overwritten when Spawn repeats.
            Seleccion = Random.Range(0,Objetos.Length);
            Spawn();
        }
        else
        {
            // Every object is shown: try again later.
            Invoke("Spawn", Random.Range(3,10));
        }
    } 

}
