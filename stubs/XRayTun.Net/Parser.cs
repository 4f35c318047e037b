/*
 * Stand-in for the TUN library's command-line parser. Reads "-name=value" arguments for the flag
 * names given to the constructor; a flag given without "=" has an empty value, and arguments with
 * other names are ignored. GetFlag returns null for a flag that was not given.
 */
namespace XRayTun.Net.Foundation
{
    public class Flag
    {
        public string Name { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }

    public class Parser
    {
        private readonly string[] _names;
        private readonly Dictionary<string, Flag> _flags = new Dictionary<string, Flag>();

        public Parser(params string[] flags) => _names = flags;

        public void Parse(string[] args)
        {
            foreach (string arg in args)
            {
                int index = arg.IndexOf('=');
                string name = index < 0 ? arg : arg[..index];

                if (_names.Contains(name))
                    _flags[name] = new Flag { Name = name, Value = index < 0 ? string.Empty : arg[(index + 1)..] };
            }
        }

        public Flag? GetFlag(string name) => _flags.GetValueOrDefault(name);
    }
}
