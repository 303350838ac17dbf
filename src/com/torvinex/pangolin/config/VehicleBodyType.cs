namespace com.torvinex.pangolin.config
{
	/// <summary>
	/// The transformation vehicles, by their position in TransformationVehicleDatabase.
	/// </summary>
	public enum VehicleBodyType
	{
		Dart,
		Chopper,
		JetPlane,
	}
}
