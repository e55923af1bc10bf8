/*
 * Digging contract: mine reports a completed dig, and the speed methods read and write the dig
 * duration.
 */
using UnityEngine;

public interface Miner {

    bool mine();
    void setMineSpeed(float f);
    float getMineSpeed();

}
