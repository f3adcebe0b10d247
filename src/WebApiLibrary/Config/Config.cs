/*
 * Holds connection settings: a list of endpoints with an index choosing the active one, an
 * optional proxy, and a flag.
 */
using System.Collections.Generic;

namespace WebApiLibrary.Config
{
    public class Config
    {
        public Config()
        {
            this.ActiveEndPoint = 0;
            this.ApiEndpointsList = new List<string> ();
        }

        /// <summary>
        /// Picks ApiEndpointsList[ActiveEndPoint]; an index past the end falls back to the first
        /// entry, so with two entries and ActiveEndPoint 5 the first is used. A null or empty list
        /// gives "".
        /// </summary>
        public string ApiEndpoint
        {
            get 
            {
                if (this.ApiEndpointsList == null || this.ApiEndpointsList.Count == 0)
                {
                    return "";
                }
                else 
                {
     
                    if(this.ActiveEndPoint > this.ApiEndpointsList.Count - 1 )
                    {
                        return this.ApiEndpointsList[0];
                    }
                    else 
                    {
                        return this.ApiEndpointsList[(int) this.ActiveEndPoint];
                    }
                }
            }
            // The private setter discards any value, so the endpoint comes only from the list and
            // index.
            private set { }
        }

        public List<string> ApiEndpointsList { get; set; }

        public uint ActiveEndPoint { get; set; }

        public bool IsAccessWhenNotConnectedToWebAPI { get; set; }

        /// <summary>
        /// Null means DoRequest sets no proxy of its own.
        /// </summary>
        public Proxy Proxy { get; set; }
    }

    public class Proxy
    {
        public string Address { get; set; }

        public bool BypassProxyOnLocal { get; set; }

        public bool UseDefaultCredentials { get; set; }
    }
}
