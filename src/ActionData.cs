/*
 * Holds an action entry's icon and label as strings.
 */
using Newtonsoft.Json;

namespace Housing
{
    public class ActionData
    {
        public string Icon { get; set; }
        public string Label { get; set; }
    }
}
