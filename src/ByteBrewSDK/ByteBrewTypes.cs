/*
 * Plain data for the ByteBrew SDK: enums naming ad kinds and progression stages, and serializable
 * records for a purchase result and for a log entry.
 */
using System;
using System.Collections.Generic;

namespace ByteBrewSDK
{
    public enum ByteBrewAdTypes
    {
        Interstitial = 0,
        Reward = 1,
        Banner = 2,
    }

    public enum ByteBrewProgressionTypes
    {
        Started = 0,
        Completed = 1,
        Failed = 2,
    }

    [Serializable]
    public class ByteBrewPurchaseData
    {
        public bool isValid;
        public bool purchaseProcessed;
        public string message;
        public string itemID;
        public string platform;
        public string timestamp;
    }

    [Serializable]
    public class ByteLog
    {
        public string category;
        /// <summary>
        /// Keys are unique in a Dictionary, so each external data name holds one string value.
        /// </summary>
        public Dictionary<string, string> externalData;
    }
}
