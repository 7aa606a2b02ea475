using UnityEngine;

// the oil tank ("Barrel") takes hits as the jet does
public class OilTank : JetF16 {
}
