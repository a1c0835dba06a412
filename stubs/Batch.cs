// Stand-in for the Batch push plugin: starting it is printed, as it would reach the push service.
using System;
using UnityEngine;

namespace Batch {

    public class Config {
        public string AndroidAPIKey;
    }

    public class PushModule {
        public string GCMSenderID { get; set; }
    }

    public class BatchPlugin : MonoBehaviour {
        public PushModule Push { get; } = new PushModule();

        public void StartPlugin(Config config) {
            Console.WriteLine("push: Batch started with API key " + config.AndroidAPIKey
                + (Push.GCMSenderID == null ? "" : ", push sender ID " + Push.GCMSenderID));
        }
    }
}
