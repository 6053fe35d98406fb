namespace Dalrazo.Api.Models
{
    /// <summary>
    /// Usuario que realiza la petición
    /// </summary>
    public class UsuarioPeticion
    {
        /// <summary>
        /// Código de usuario
        /// </summary>
        public string USUARIO { get; set; }
    }
}
