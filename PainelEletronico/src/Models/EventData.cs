/*
 * Maps the JSON keys id, protocolo, message and type onto these properties when Newtonsoft.Json
 * reads or writes the object.
 */
using Newtonsoft.Json;
using System;

namespace Painel_Eletronico.Models
{
    public class EventData
    {
        /// <summary>
        /// The attribute names fix the JSON key, so renaming a property leaves the wire format
        /// unchanged.
        /// </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("protocolo")]
        public int Protocolo { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
