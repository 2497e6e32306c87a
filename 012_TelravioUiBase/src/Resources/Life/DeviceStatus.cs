/*
 * Four device status values; Unknown is first and so the default value.
 */
namespace Telravio.Ui.Base.Resources.Life;

public enum DeviceStatus
{
	Unknown,
	OK,
	Warning,
	Error
}
