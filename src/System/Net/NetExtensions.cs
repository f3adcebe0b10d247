/*
 * Re-exposes TLS protocol flags as constants in static classes inside the System.Net and
 * System.Security.Authentication namespaces.
 */
using System.Security.Authentication;
using System.Net;

namespace System.Net
{
  public static class SecurityProtocolTypeExtensions
  {
    public const SecurityProtocolType Tls12 = SecurityProtocolType.Tls12;
    public const SecurityProtocolType Tls11 = SecurityProtocolType.Tls11;
    /// <summary>
    /// Bitwise OR of Ssl3 and Tls, so one value enables both protocols.
    /// </summary>
    public const SecurityProtocolType SslTls = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls;
  }
}

namespace System.Security.Authentication
{
  public static class SslProtocolsExtensions
  {
    public const SslProtocols Tls12 = SslProtocols.Tls12;
    public const SslProtocols Tls11 = SslProtocols.Tls11;
  }
}
