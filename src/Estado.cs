/*
 * Screens the main form can show; tests read its estado field.
 */
namespace Premier_League_Pocket_10
{
    public enum Estado
    {
        carga, principal, actualizar, clasificacion, partidos, info, live, salir, acercade, idioma, equipos, partido
    }
}
