/*
 * Keeps the Billete level and its on-screen label. Presion raises the level through the Billete
 * component, plays an animation and copies the level, sprite number and value into
 * SaveScript.Progress without writing them to storage. Actualizar does the reverse: it restores
 * the Billete from Progress, or starts at level 1 with value 100 when no level is stored.
 */
using UnityEngine;
using UnityEngine.UI;
public class NivelBillete : MonoBehaviour
{
    public int Nivel;
    public Text NivelText;
    public Billete BilleteScript;
    public Administrador AdminScript;
    public SaveLoad SaveScript;
    public int NivelCargar;
    public Animator Anim;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // Invoke looks the method up by name, so renaming ActualizarNivel would stop the label
        // update without any compile error.
        Invoke("ActualizarNivel", 2f);
        NivelCargar = SaveScript.Progress.NivelBillete;
    }

    void ActualizarNivel()
    {
        NivelText.text = "Nivel : " + Nivel;
    }

    public void Presion()
    {
        BilleteScript.SubidaNivel();
        Nivel++;
        Anim.SetTrigger("SubidaNivel");
        SaveScript.Progress.NivelBillete = Nivel;
        // SubidaNivel runs first, so the sprite number and value stored here are the ones after
        // the level-up.
        SaveScript.Progress.NumeroSpriteBillete = BilleteScript.NumeroDeImagen;
        SaveScript.Progress.ValorBillete = BilleteScript.Valor;
        ActualizarNivel();

    }

    public void Actualizar()
    {
        print("ActualizarBillete");
        Nivel = SaveScript.Progress.NivelBillete;

        // A level of 0 or less, which an int field that was never written holds, is handled as a
        // new game.
        if (Nivel > 0)
        {
            BilleteScript.ActualizarBillete(SaveScript.Progress.ValorBillete, SaveScript.Progress.NumeroSpriteBillete);
            ActualizarNivel();
        }
        else
        {
            // Progress.NivelBillete is left unchanged here, so it keeps its old value until the
            // next Presion.
            Nivel = 1;
            BilleteScript.ActualizarBillete(100, SaveScript.Progress.NumeroSpriteBillete);
            ActualizarNivel();
        }


    }
}
