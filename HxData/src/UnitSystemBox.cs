/// <summary>
/// Wraps an ActivityState so it converts implicitly both ways, equals a box or bare ActivityState
/// with the same value, hashes as that value and shows as a StringTable text.
/// </summary>
internal sealed class UnitSystemBox {

	public UnitSystemBox (ActivityState unitSystem) {
		UnitSystem = unitSystem;
	}

	public ActivityState UnitSystem {
		get;
		private set;
	}

	public static implicit operator ActivityState(UnitSystemBox defaultInput) {
		// A null box throws NullReferenceException here.
		return defaultInput.UnitSystem;
	}

	public static implicit operator UnitSystemBox(ActivityState defaultInputForm) {
		return new UnitSystemBox(defaultInputForm);
	}

	public override bool Equals (object obj) {
		UnitSystemBox other = obj as UnitSystemBox;
		if (other != null) {
			return UnitSystem == other.UnitSystem;
		}
		if (!(obj is ActivityState)) {
			// Here obj is neither a box nor an ActivityState, including null, so object equality
			// returns false.
			return base.Equals(obj);
		}
		return UnitSystem == (ActivityState) obj;
	}

	public override int GetHashCode () {
		return UnitSystem.GetHashCode();
	}

	public override string ToString () {
		switch (UnitSystem) {
		case ActivityState.US:
			return StringTable.Get(44353);
		case ActivityState.SI:
			return StringTable.Get(44366);
		case ActivityState.Custom:
			return StringTable.Get(44377);
		default:
			// Values outside the three named cases share this fallback entry.
			return StringTable.Get(44393);
		}
	}

}
