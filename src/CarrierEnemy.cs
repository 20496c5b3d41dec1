using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaVel;

public class CarrierEnemy : Enemy
{
    public CarriyingItem Item { get { throw new NotImplementedException(); } }
    public int ItemCount { get { throw new NotImplementedException(); } }
    public Vector3 ItemPosition { get { throw new NotImplementedException(); } }
    public void Activate(CarriyingItem item) { throw new NotImplementedException(); }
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
