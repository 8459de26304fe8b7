/*
 * Holds one static AS_Environment reference that any script can reach; it stays null until some
 * code assigns it.
 */
using UnityEngine;

public static class AS_SniperKit {
    public static AS_Environment Environment;
}
