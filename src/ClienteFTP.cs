using System;
using System.IO;
using System.Net;

namespace Premier_League_Pocket_10
{
    public class ClienteFTP
    {
        /// <summary>
        /// enviar is the only command, and it is the only case the switch in Ejecutar_FTP handles.
        /// </summary>
        public enum Comando
        {
            enviar
        }

        public string Host;
        public string Username;
        public string Password;

        /// <summary>
        /// Ejecuta el comando contra ftp://Host/directorio; si falla lanza la excepcion
        /// </summary>
        public void Ejecutar_FTP(Comando comando, string fichero, string directorio)
        {
            switch (comando)
            {
                case Comando.enviar:
                    // Only the file name is kept from fichero, so a local path such as
                    // data/Partidos10.xml is stored remotely as directorio/Partidos10.xml.
                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + Host + "/" + directorio + "/" + Path.GetFileName(fichero));
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(Username, Password);
                    byte[] datos = File.ReadAllBytes(fichero);
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(datos, 0, datos.Length);
                    }
                    // The upload completes only when the response is requested; closing it
                    // releases the connection.
                    request.GetResponse().Close();
                    break;
            }
        }
    }
}
