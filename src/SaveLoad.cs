/*
 * Stores the Progress object as JSON under the PlayerPrefs key "Save". Load replaces Progress only
 * when that key holds a non-empty string; otherwise the current Progress stays.
 */
using System;
using UnityEngine;

public class SaveLoad : MonoBehaviour
{
    /* Esto se Guardara*/
    [Serializable]
    public class SaveData
    {
        public int Puntos;

        public int[] EdificiosDesbloqueados;
        public int[] MejorablesNivel;

        public int NivelBillete;
        public int CostoBillete;
        public int NumeroSpriteBillete;
        public int ValorBillete;
        /*Adicional*/
        public bool Notificaciones = true;

    }
    /*Data Auxiliar*/
    public SaveData Progress;

    public void Save()
    {

        string Json = JsonUtility.ToJson(Progress);
        PlayerPrefs.SetString("Save", Json);
    }

    public void Load()
    {
        string Recibido = PlayerPrefs.GetString("Save");
        if (!string.IsNullOrEmpty(Recibido))
        {
            Progress = JsonUtility.FromJson<SaveData>(Recibido);
        }

    }
    public void DestroySave()
    {
        // DeleteAll clears every PlayerPrefs key, not only "Save".
        PlayerPrefs.DeleteAll();
    }

}
