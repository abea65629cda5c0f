/*
 * Zenject installer for the GUI scene; it registers no bindings.
 */
using Zenject;

public class InstallerGUI : MonoInstaller {
	public override void InstallBindings() {

	}
}
