namespace Norrivex
{
    /// <summary>
    /// The user types as stored in Utente.Tipo, TipiUtente.tipo_utente and the UserType setting.
    /// </summary>
    public static class UserType
    {
        public const string Generico = "Generico";
        public const string Agente = "Agente";
        public const string Interno = "Interno";
    }
}
