using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class ArmadilloEnemy : Enemy
{

    protected override void ReachedToDestitnationAutoPilot() { throw new NotImplementedException(); }
    protected override void CurrentAnimationFinished() { throw new NotImplementedException(); }
    protected override void SetProgressAnimationSpeed(float k) { throw new NotImplementedException(); }
    protected override void UpdateEnemy() { throw new NotImplementedException(); }
    public override void Run() { throw new NotImplementedException(); }
    public override void GotHeavyShot() { throw new NotImplementedException(); }
    public override void Die() { throw new NotImplementedException(); }
    public override void GotKilledByTNT(Vector3 tntPosition) { throw new NotImplementedException(); }
    public override bool IsBoss { get { throw new NotImplementedException(); } }
}
