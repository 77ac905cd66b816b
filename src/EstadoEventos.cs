/*
 * On/off switch; after exiting, tests expect desactivado in eEventos.
 */
namespace Premier_League_Pocket_10
{
    public enum EstadoEventos
    {
        activado, desactivado
    }
}
