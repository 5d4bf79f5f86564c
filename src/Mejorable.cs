/*
 * Runs an idle upgrade. While unlocked, a slider fills by 0.05 per interval and pays Puntos to
 * Administrador when full, and buying levels raises both the cost and the payout.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mejorable : MonoBehaviour
{
    public int Costo;
    public int DuplicadorDeCosto;
    public int Nivel;
    public int NivelMaximo;
    public Button BotonDeMejora;
    public int Puntos;
    public int DuplicadorDePunto;
    public Text NivelText;
    public Text CostoText;
    public Text ValorText;
    public Slider SliderMuestra;
    public float Velocidad;
    float VelocidadG;
    public bool Desbloqueado;
    public Administrador AdminScript;
    public SaveLoad SaveScript;
    public int NumeroDeBoton;

    void Start()
    {
        // From here on, Velocidad is reused as the time of the next tick, while VelocidadG keeps
        // the interval.
        VelocidadG = Velocidad;
        Nivel = 0;
        ActualizarNivel();
    }

    void Update()
    {
        // Reaching maxValue pays out and restarts the cycle; with a maxValue of 1 that takes 20
        // ticks.
        if (SliderMuestra.value == SliderMuestra.maxValue)
        {
            SliderMuestra.value = 0;
            AdminScript.Punto(Puntos);
        }
        if (Velocidad < Time.time && Desbloqueado == true)
        {
            SliderMuestra.value += .05f;
            Velocidad = Time.time + VelocidadG;
        }
    } // Update

    void ActualizarNivel()
    {
        print("ActualizarNivel");
        if (Nivel >= NivelMaximo)
        {
            print("NivelMaximo");
            // Disabling the Button stops further purchases at the cap.
            BotonDeMejora.enabled = false;
        }
        NivelText.text = "Nivel : " + Nivel;
        CostoText.text = "Costo : " + Costo + " Bsf";
        ValorText.text = "Ganancia : " + Puntos + " Bsf";
    }

    public void Presion()
    {
        if (AdminScript.PuntosBs >= Costo)
        {
            AdminScript.Compra(Costo);
            Nivel++;
            // Growth is additive: Costo 100 with DuplicadorDeCosto 50 costs 100, then 150, then
            // 200.
            Costo += DuplicadorDeCosto;
            Puntos += DuplicadorDePunto;
            SaveScript.Progress.MejorablesNivel[NumeroDeBoton] = Nivel;
            ActualizarNivel();
        }
    }

    public void Cargando(int NivelaCargar)
    {
        for (int X = 0; X < NivelaCargar; X++)
        {

            Nivel++;
            Costo += DuplicadorDeCosto;
            Puntos += DuplicadorDePunto;
            // Only loaded levels shorten the cycle: from a maxValue of 1, loading 4 levels leaves
            // 0.8, which is 16 ticks.
            SliderMuestra.maxValue -= .05f;

            ActualizarNivel();
        }
    }
}
