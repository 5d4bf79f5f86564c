using System;

/// <summary>
/// The start: builds the scene and plays it from typed commands, one a line, until salir or the end
/// of input.
/// </summary>
public static class Programa
{
    public static void Main()
    {
        Escena escena = new Escena();
        string linea;
        while ((linea = Console.ReadLine()) != null && linea.Trim() != "salir")
        {
            Console.WriteLine("> " + linea);
            escena.Ejecutar(linea);
        }
    }
}
