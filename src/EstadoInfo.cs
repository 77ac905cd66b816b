/*
 * Which list the info screen shows; a top drag selects pichichi.
 */
namespace Premier_League_Pocket_10
{
    public enum EstadoInfo
    {
        equipo, pichichi
    }
}
