/*
 * Two-value mode flag: normal or administrador.
 */
namespace Premier_League_Pocket_10
{
    public enum Modo
    {
        normal, administrador
    }
}
