// Plain stand-in for the Facebook SDK: FB.Init initialises and calls back; ShareLink logs the
// link, title, text and picture.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            Debug.Log("FB.Init");
            onInitComplete?.Invoke();
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL)
        {
            Debug.Log("FB.ShareLink " + contentURL + " | " + contentTitle + " | " + contentDescription + " | " + photoURL);
        }
    }
}
