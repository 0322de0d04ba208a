/*
 * Holds a title, a version string and a path as plain, settable properties.
 */
using System;

namespace Painel_Eletronico.Models
{
    public class AppVersion
    {
        public String title { get; set; }
        public String version { get; set; }
        public String path { get; set; }
    }
}
