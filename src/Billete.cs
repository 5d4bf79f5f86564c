using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The banknote. Valor is its value in Bsf and NumeroDeImagen picks its picture from Imagenes.
/// </summary>
public class Billete : MonoBehaviour
{
    public int Valor;
    public int NumeroDeImagen;
    public Image ImagenBillete;
    public Sprite[] Imagenes;

    public void SubidaNivel()
    {
        Valor += 100;
        // The last picture stays once every one has been shown.
        if (NumeroDeImagen < Imagenes.Length - 1)
        {
            NumeroDeImagen++;
        }
        MostrarImagen();
    }

    public void ActualizarBillete(int valor, int numeroDeImagen)
    {
        Valor = valor;
        NumeroDeImagen = numeroDeImagen;
        MostrarImagen();
    }

    void MostrarImagen()
    {
        ImagenBillete.sprite = Imagenes[NumeroDeImagen];
    }
}
