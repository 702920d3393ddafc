/*
 * Holds the sign-in rows as a plain list with no id index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class SignInConfig
    {
        public List<SignInData> signInList;
    }
}
