/*
 * Dish transfer shape whose category and brand come both as display names and optional ids.
 */
using System.ComponentModel.DataAnnotations;

namespace API.Models.DTO
{
    public class MonAnDTO
    {
        public string Id { get; set; } = "";
        /// <summary>
        /// Model validation rejects an empty name with this Vietnamese message.
        /// </summary>
        [Required(ErrorMessage = "Vui lòng nhập tên món ăn")]
        public string Ten { get; set; } = "";
        public string? Mota { get; set; }
        public bool TrangThai { get; set; }
        public string? TheLoai { get; set; }
        public string? ThuongHieu { get; set; }
        public Guid? TheLoaiId { get; set; }
        public Guid? ThuongHieuId { get; set; }
    }
}
