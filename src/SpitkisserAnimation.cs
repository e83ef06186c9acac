/*
 * Eight animation names that pair spit, watch, receive and deliver with excited or agressive.
 */
using UnityEngine;

public enum SpitkisserAnimation {
    spit_excited,
    spit_agressive,
    watch_excited,
    watch_agressive,
    receive_excited,
    receive_agressive,
    deliver_excited,
    deliver_agressive,
}
