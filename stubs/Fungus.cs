// Stand-in for Fungus, not the real one: written from the calls in src/, example/ and tests/. The blocks that
// answer messages live in scenes, which are not written, so a Flowchart only keeps what it is sent.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        /// <summary>Every message sent, in order, for the host to read.</summary>
        public readonly List<string> messages = new List<string>();

        public void SendFungusMessage(string message) => messages.Add(message);
    }
}
