/*
 * Callback pair: one receives a string-to-string dictionary, and the other takes no arguments.
 */
using System.Collections.Generic;

public delegate void XmlLoadDelegate(Dictionary<string, string> xmlParams);
public delegate void XmlLoadFailDelegate();
