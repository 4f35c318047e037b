/*
 * A saved connection profile: the imported URL plus a name that defaults to "None".
 */
using System;

namespace FenviFen.VPN.MVVM.Model
{
    public class Profile
    {
        public Uri Url { get; set; }
        public string Name { get; set; } = "None";
    }
}
