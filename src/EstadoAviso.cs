/*
 * Four alert choices a setting can hold, from nada to vibrarysonar.
 */
namespace Premier_League_Pocket_10
{
    public enum EstadoAviso
    {
        nada, sonido, vibracion, vibrarysonar
    }
}
