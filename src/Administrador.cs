using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the money in Bsf. Every gain goes through Punto and every loss through Compra. At start it
/// loads the save and hands it on to the banknote and the upgrades.
/// </summary>
public class Administrador : MonoBehaviour
{
    public int PuntosBs;
    public Text PuntosText;
    public SaveLoad SaveScript;
    public NivelBillete NivelBilleteScript;
    public Mejorable[] Mejorables;

    void Awake()
    {
        // NivelBillete.Start reads Progress, so the save is loaded before any Start runs.
        SaveScript.Load();
        PuntosBs = SaveScript.Progress.Puntos;
    }

    void Start()
    {
        // Mejorable.Start resets Nivel, so the saved levels are handed on once every Start has run,
        // well before NivelBillete refreshes its label at 2 s.
        Invoke("Cargar", .1f);
    }

    void Cargar()
    {
        NivelBilleteScript.Actualizar();
        foreach (Mejorable mejorable in Mejorables)
        {
            mejorable.Cargando(SaveScript.Progress.MejorablesNivel[mejorable.NumeroDeBoton]);
        }
        ActualizarPuntos();
    }

    public void Punto(int Valor)
    {
        PuntosBs += Valor;
        ActualizarPuntos();
    }

    /// <summary>
    /// Takes the cost with no balance check: callers check first.
    /// </summary>
    public void Compra(int Costo)
    {
        PuntosBs -= Costo;
        ActualizarPuntos();
    }

    void ActualizarPuntos()
    {
        SaveScript.Progress.Puntos = PuntosBs;
        PuntosText.text = PuntosBs + " Bsf";
    }
}
