/*
 * Data shape for a rules list of resource path and version pairs.
 */
using System;
using System.Collections.Generic;


public class ResourceList {
    public List<ResourceData> rules;
}

[Serializable]
public class ResourceData {
    public string path;
    public string version;
}
