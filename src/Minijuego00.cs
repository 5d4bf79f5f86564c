/*
 * Runs a catch minigame. Once started, it spawns a random collectible at a random spawn point
 * every TiempoCadencia seconds and sums the points reported back. After the fiftieth spawn it
 * stops, hands the total to Evento and resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minijuego00 : MonoBehaviour
{
    public int Puntos;
    public Transform[] Posiciones;
    public GameObject[] Coleccionables;
    int NumeroPosicion, NumeroColeccionable;
    public float TiempoCadencia;
    Transform ObjetoInstanciado;
    public int ObjsInstanciados;
    public Text PuntosText;
    public NivelBillete Nivel;
    public Evento eventoScript;

    public void Start()
    {
    }

    public void Iniciar()
    {
        InvokeRepeating("Instanciando", .1f, TiempoCadencia);
    }

    void Instanciando()
    {
        NumeroPosicion = Random.Range(0, Posiciones.Length);
        NumeroColeccionable = Random.Range(0, Coleccionables.Length);
        ObjetoInstanciado = Instantiate(Coleccionables[NumeroColeccionable], Posiciones[NumeroPosicion].position, Quaternion.identity).GetComponent<Transform>();
        ObjetoInstanciado.SetParent(transform);
        ObjetoInstanciado.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        ObjsInstanciados += 1;

        // The counter, total and label are reset so that the next Iniciar starts from zero.
        if (ObjsInstanciados >= 50)
        {
            CancelInvoke("Instanciando");
            eventoScript.TerminarUnMinijuego(Puntos);
            ObjsInstanciados = 0;
            PuntosText.text = "0";
            Puntos = 0;
        }
    }

    public void Punto(int Valor)
    {
        // Scaled by level above 0: a 5-point item adds 15 at level 3 and 5 at level 0.
        if (Nivel.Nivel > 0)
        {
            Valor *= Nivel.Nivel;
        }
        Puntos += Valor;
        PuntosText.text = Puntos.ToString();
    }
}
