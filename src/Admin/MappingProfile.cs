/*
 * Defines AutoMapper maps from the API DTOs to model types, matching properties by name.
 */
using API.Models;
using API.Models.DTO;
using AutoMapper;

namespace Admin
{
    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<ChiTietMonAnDTO, ChiTietMonAn>();
            CreateMap<AnhDTO, Anh>();
        }
    }
}
