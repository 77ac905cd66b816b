/*
 * Three button kinds: normal, check and swich.
 */
namespace Premier_League_Pocket_10
{
    public enum TipoBoton
    {
        normal, check, swich
    }
}
