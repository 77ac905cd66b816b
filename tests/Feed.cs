/*
 * Test helpers for the screens. Feed starts a Python feed and FTP process that serves its own
 * temporary folder, and returns once ports 8765 and 2121 both accept connections. Avisos runs a
 * background thread that, every 100 ms, finds visible message boxes, reads their text through
 * reflection, closes them on their own thread and records the text for Esperar to return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>The feed and FTP stand-in (stubs/servidor.py) over a folder of its own, on the test command's http_proxy port.</summary>
public class Feed : IDisposable
{
    /// <summary>
    /// A new GUID per instance gives each Feed its own folder.
    /// </summary>
    public readonly string Carpeta = Path.Combine(Path.GetTempPath(), "feed" + Guid.NewGuid().ToString("N"));
    Process servidor;

    public Feed()
    {
        // The ligue1 subfolder exists before the server starts; Fichero builds paths inside it.
        Directory.CreateDirectory(Carpeta + "/ligue1");
        // exec replaces the shell with python3, so Kill in Dispose stops the server itself. All
        // output goes to servidor.log in the folder.
        servidor = Process.Start("/bin/sh", "-c 'exec /usr/bin/python3 " + Pantalla.Dir + "/../../../../stubs/servidor.py " + Carpeta + " 8765 2121 >" + Carpeta + "/servidor.log 2>&1'");
        // Up to 50 tries 100 ms apart, about 5 seconds. If the ports are still closed after that,
        // the constructor returns without an error.
        for (int i = 0; i < 50; i++)
        {
            if (servidor.HasExited)
            {
                // A server that exits early fails the constructor with its log as the message.
                throw new Exception(File.ReadAllText(Carpeta + "/servidor.log"));
            }
            try
            {
                // Both ports must accept before the constructor returns; a refusal on either one
                // retries the pair.
                new TcpClient("127.0.0.1", 8765).Close();
                new TcpClient("127.0.0.1", 2121).Close();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
    }

    public string Fichero(string nombre)
    {
        return Carpeta + "/ligue1/" + nombre;
    }

    public void Dispose()
    {
        if (!servidor.HasExited)
        {
            servidor.Kill();
        }
        // Deleting recursively also removes the log and any files that were served.
        Directory.Delete(Carpeta, true);
    }
}

/// <summary>Reads and closes the message boxes the program shows, as a user would.</summary>
public class Avisos : IDisposable
{
    /// <summary>
    /// The list is shared with the watcher thread, and adding to it and copying it both take a lock
    /// on the list.
    /// </summary>
    public readonly List<string> Textos = new List<string>();
    /// <summary>
    /// volatile makes the watcher see Dispose's write on its next pass.
    /// </summary>
    volatile bool parar;

    public Avisos()
    {
        Thread vigia = new Thread(Vigilar);
        // A background thread does not keep the test process alive after the tests end.
        vigia.IsBackground = true;
        vigia.Start();
    }

    void Vigilar()
    {
        while (!parar)
        {
            Thread.Sleep(100);
            try
            {
                // Copying OpenForms first lets forms close during the loop. If the collection
                // changes anyway, the InvalidOperationException is swallowed and the next pass
                // retries.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated && f.Visible)
                    {
                        string texto = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        // Invoke closes the box on the thread that owns it.
                        f.Invoke(new MethodInvoker(f.Close));
                        lock (Textos)
                        {
                            Textos.Add(texto);
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    public string[] Esperar(int cuantos)
    {
        // Waits at most 200 × 100 ms, 20 seconds, and then returns whatever was collected, even if
        // fewer than cuantos texts arrived.
        for (int i = 0; i < 200 && Textos.Count < cuantos; i++)
        {
            Thread.Sleep(100);
        }
        lock (Textos)
        {
            return Textos.ToArray();
        }
    }

    public void Dispose()
    {
        // Only asks the thread to stop; it ends on its next pass, within about 100 ms.
        parar = true;
    }
}
