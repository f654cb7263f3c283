/*
 * Three sections, Environment, Application and QKB, which by default take the values 0, 1 and 2.
 */
using System;

namespace FendeVel.Unity.CustomizeEditors.Utils
{
    public enum Section
    {
        Environment,
        Application,
        QKB
    }
}
