public class AccelSensibility
{
  private float valueA = 1, _pourcentage = 1;
  
  public AccelSensibility() {}
  
  private static readonly AccelSensibility instance = new AccelSensibility();
  
  public static AccelSensibility getInstance()
  {
    return instance;
  }

  //Sauvegarde le pourcentage choisit et calcule la valeur de accel
  public void setPourcentage(float pourcentage) {
    // The acceleration value is clamped to 0.5..1.5, but the raw input is kept as the percentage.
    // For example, 2.0 gives an acceleration of 1.5 and a percentage of 2.0.
    valueA = pourcentage;
    if(valueA < 0.5f) {
      valueA = 0.5f;
    }
    if (valueA > 1.5f) {
      valueA = 1.5f;
    }
    _pourcentage = pourcentage;
  }

  //Retourne le pourcentage choisit au format float
  public float getPourcentage() {
    return _pourcentage;
  }

  //Retourne la valeur de accelaration correspondant au pourcentage choisit
  public float getValueAccel() {
    return valueA;
  }

}
