/*
 * Blazor popup for picking an address from a parent-supplied list; picking one reports it to the
 * parent and then asks the parent to close the popup.
 */
namespace Admin.Components.Pages.BanHang;

using API.Models.DTO;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

public partial class AddressSelect : ComponentBase
{
    [Parameter] public List<DiaChiDTO> Addresses { get; set; } = new();
    [Parameter] public bool Visible { get; set; } = false;
    [Parameter] public EventCallback<DiaChiDTO> OnAddressSelected { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }

    /// <summary>
    /// The selection callback is awaited before OnClose, so the parent has the chosen address
    /// before it handles closing.
    /// </summary>
    private async Task SelectAddress(DiaChiDTO diaChi)
    {
        await OnAddressSelected.InvokeAsync(diaChi);
        await OnClose.InvokeAsync();
    }

    /// <summary>
    /// Closes without reporting any address.
    /// </summary>
    private async Task Close()
    {
        await OnClose.InvokeAsync();
    }
}
